/*
 * Hosts store buttons that each play a click sound and hand off to InAppPurchases. A close button
 * reverses the background transition before popping the menu.
 */
using UnityEngine;

/// <summary>
/// Store overlay. Opening it requests an interstitial unless the ads were removed, as MapScreen does.
/// </summary>
public class Store : BaseMenu
{
    /// <summary>
    /// Cached lazily by Instance from the loaded scene, the same way as in SoundManager.
    /// </summary>
    private static Store instance;

    public TransitionScale bg;

    private Store() { }
    public static Store Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Store>();
            }
            return instance;
        }
    }


    // Use this for initialization
    void Start()
    {
        // The string flag must equal "False" exactly. Interstitial argument 2 is used here.
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UnlockAllBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Only starts the purchase. No flag is changed in this class.
        InAppPurchases.Instance.purchaseFullVersion();
    }

    public void UnlockLevelsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InAppPurchases.Instance.purchaseAllLevels();
    }

    public void UnlockDecorationsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InAppPurchases.Instance.purchaseAllDecoration();
    }

    public void RemoveAdsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InAppPurchases.Instance.purchaseRemoveAds();
    }

    public void RestoreBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InAppPurchases.Instance.RestorePurchases();
    }

    public void CrossBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Reversing bg first lets the close animation play. DisableStore is found by name through
        // Invoke and runs 0.55 seconds later, so the pop waits for that delay.
        bg.playReverse();
        Invoke("DisableStore",0.55f);
    }

    void DisableStore()
    {
        MenuManager.Instance.PopMenu();

    }
}
