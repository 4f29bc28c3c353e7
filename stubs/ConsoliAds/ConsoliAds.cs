// Stand-in for the ConsoliAds ad SDK: it only logs what it would initialize, load or show.
using UnityEngine;

public class ConsoliAds
{
    private static ConsoliAds instance;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConsoliAds();
            }
            return instance;
        }
    }

    public void initialize(bool userConsent)
    {
        Engine.log.Add("ads: initialize, consent " + userConsent);
    }

    public void LoadRewarded(int sceneIndex)
    {
        Engine.log.Add("ads: load rewarded " + sceneIndex);
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Engine.log.Add("ads: show interstitial " + sceneIndex);
    }
}
