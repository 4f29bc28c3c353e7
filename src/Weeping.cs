using UnityEngine;

/// <summary>
/// Level 6, the facial (GameState.FacialScene). Holds the scene objects and progress that the
/// InteractableItem tools read and set.
/// </summary>
public class Weeping : BaseMenu
{
    private static Weeping instance;

    // Hint hand, has an Animator.
    public GameObject hand;
    // Has a TransitionRotate.
    public GameObject eyeDropBottleCap;
    public int eyeCounter, eyeLinerCounter;
    // Overlays with an Image, faded by rubbing.
    public GameObject firstWaterRemoveWithTissue, secondWaterRemoveWithTissue, messiHair, goodHair,
        firstEyeLinerRemoveWithCotton, secondEyeLinerRemoveWithCotton, thirdDirtRemoveWithSponge;
    // Have a BoxCollider2D.
    public GameObject eyeCollider1, eyeCollider2;
    // Tools with an InteractableItem.
    public GameObject dragableEyeDropBottleLeft, dragableEyeDropBottle, cottonDragable, spongeDragable;
    public bool isTissueComplete, isCombComplete, isCottonComplete, isSpongeComplete, isEyeDropComplete;
    public GameObject levelCompleteButton, happyLips, sadLips, redEyeLeft, redEyeRight, hairBrush;

    private Weeping() { }

    public static Weeping Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Weeping>();
            }
            return instance;
        }
    }
}
