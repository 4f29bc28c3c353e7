/*
 * Drives a draggable UI item whose behaviour is chosen by an action mode. It can follow the
 * pointer and snap back to where the drag began, spawn or swap objects when dropped on a base
 * matched by name, open a submenu on click, or fill a progress bar while it is rubbed over a
 * target collider. Most facial-scene logic branches on this GameObject's name and drives the
 * shared Weeping, GameManager and SoundManager singletons. It fades overlay images, plays hand
 * hint animations and enables the next tool in turn. Delayed steps are scheduled with Invoke by
 * method-name strings, so renaming those methods breaks them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InteractableItem : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Set per item in the inspector. The handlers below branch on DragDrop, DragRubExit,
    /// DragSubMenuAppear and SimpleDragDrop, and any value other than DragSubMenuAppear makes the
    /// item draggable.
    /// </summary>
    public enum ActionOnItem
    {
        DragDrop,
        DragRubExit,
        DragSubMenuAppear,
        RemoveAddItems,
        SimpleDragDrop
    }

    //To check whats the current mode of game { on wich screen during runtime the player is}
    public enum CURRENTMODE
    {
        DragDrop, DragRubExit, DragSubMenuAppear, RemoveAddItems
    }

    //An Enum of Actions to assign
    public ActionOnItem actionOnItem;

    //An Enum of current
    public CURRENTMODE current_mod;

    //Initial Position of item
    private Vector3 startPosition;

    //The Item To Spawn
    public GameObject itemToSpawn;

    //The Base Were The Item Need To Spawn
    public GameObject itemDropBase;

    // the Gameobject that Able to Rub
    public GameObject itemToRub;

    /// <summary>
    /// Must carry a TransitionMove. Clicking a DragSubMenuAppear item plays it forward to reveal
    /// the submenu.
    /// </summary>
    public GameObject subItemHolder;

    /// <summary>
    /// Latches true on the first matching drop, so each item spawns or triggers its drop effect
    /// once; nothing shown here resets it.
    /// </summary>
    private bool isItemInstantiated;

    //Use for conversion
    Vector2 pos;

    //Gets the Canvas object of the game
    private Canvas myCanvas;

    //for rubing
    bool isRubbing;

    //Bar logic
    public GameObject barFiller;

    /// <summary>
    /// Interval in seconds between StartFillingBar ticks, not the total time. After the tick that
    /// shows the bar, each tick adds 0.02, so about 50 more ticks fill it: with 0.05 that takes
    /// roughly 2.5 seconds.
    /// </summary>
    public float timeToCompleteRubbing;

    /// <summary>
    /// Shown in place of this item when a SimpleDragDrop bottle lands on its base, then hidden
    /// again by the delayed RemoveEyeDropBottle methods.
    /// </summary>
    public GameObject itemActiveOnCollision;
    /// <summary>
    /// Set true on every drag move and false when the drag ends. Starting a rub and completing the
    /// bar both require it.
    /// </summary>
    bool userRub;

    // Start is called before the first frame update
    private void Start()
    {
        //Gets Component Of Canvas
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Only DragSubMenuAppear items react to clicks.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (actionOnItem == ActionOnItem.DragSubMenuAppear)
        {
            // A missing holder makes the click do nothing.
            if (subItemHolder != null)
            {
                subItemHolder.GetComponent<TransitionMove>().playForward();
                // The button stays non-interactable after opening, so the submenu cannot be played
                // forward again from here.
                gameObject.GetComponent<Button>().interactable = false;
            }
        }
    }

    //Gets The Initial Position of this Item so that onEndDrag it will return to its original position
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Submenu items are not draggable, so they record no start position and skip the
        // facial-scene pickup setup.
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            // World-space position, matching the world-space position restored in OnEndDrag.
            startPosition = GetComponent<RectTransform>().position;

            // In the facial scene, picking up a tool hides the hand hint. Tissue, brush, cotton
            // and sponge turn fully opaque while held.
            if (GameManager.Instance.currentState == GameManager.GameState.FacialScene)
            {
                if (transform.name== "TissueDragable")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    Weeping.Instance.hand.SetActive(false);
                }
                else if (transform.name == "bottle Right")
                {
                    // Both bottles share one cap: it opens here on pickup and closes again on
                    // release in OnEndDrag.
                    Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate>().playForward();
                    Weeping.Instance.hand.SetActive(false);
                }
                else if (transform.name == "bottle Left")
                {
                    Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate>().playForward();
                    Weeping.Instance.hand.SetActive(false);
                }
                else if (transform.name == "Brush")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    Weeping.Instance.hand.SetActive(false);
                }
                else if (transform.name == "Cotton")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    Weeping.Instance.hand.SetActive(false);
                }
                else if (transform.name == "Sponge")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    Weeping.Instance.hand.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Moves the item under the pointer each drag event, except for submenu items.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            // Converts the mouse position into the canvas's local space through its world camera.
            // TransformPoint below turns it back into world space, so the item tracks the pointer
            // on the canvas plane.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);

            // Marks an active drag, which OnTriggerStay2D and StartFillingBar check before a rub
            // counts.
            userRub = true;
            //Set the position from the converted local point
            transform.position = myCanvas.transform.TransformPoint(pos);

            //Write specific code for dress up game
            if (GameManager.Instance.currentLevelName == "DressUpWin")
            {
                // Making the item the last sibling draws it above its siblings. The spawn object's
                // rotation runs only while dragging and is switched off again in OnEndDrag.
                transform.SetAsLastSibling();
                itemToSpawn.GetComponent<TransitionRotate>().enabled = true;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Cleared before the mode check, so every drag end stops counting as rubbing whatever the
        // action mode.
        userRub = false;
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            //reset Starting Value
            GetComponent<RectTransform>().position = startPosition;

            // The dress-up check comes first, so the facial-scene hand hints run only when the
            // current level is not DressUpWin.
            if (GameManager.Instance.currentLevelName == "DressUpWin")
            {
                itemToSpawn.GetComponent<TransitionRotate>().enabled = false;
            }
            else if (GameManager.Instance.currentState == GameManager.GameState.FacialScene)
            {
                if (transform.name== "TissueDragable")
                {
                    // Alpha 1 out of 255 leaves the released tool almost invisible at its start
                    // position until it is picked up again.
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
                    // eyeCounter becomes 1 after the first tissue pass completes in
                    // StartFillingBar, which switches the hint from TissueHand to TissueHand1.
                    if (Weeping.Instance.eyeCounter==1)
                    {
                        Weeping.Instance.hand.SetActive(true);

                        Weeping.Instance.hand.GetComponent<Animator>().Play("TissueHand1");
                    }
                    else
                    {
                        Weeping.Instance.hand.SetActive(true);

                        Weeping.Instance.hand.GetComponent<Animator>().Play("TissueHand");
                    }
                   
                }
                else if (transform.name == "bottle Left")
                {
                    // Releasing either bottle closes the shared cap and replays a hand hint; left
                    // and right use different animation states.
                    Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate>().playReverse();
                    Weeping.Instance.hand.SetActive(true);

                    Weeping.Instance.hand.GetComponent<Animator>().Play("EyeHand");
                }
                else if (transform.name == "bottle Right")
                {
                    Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate>().playReverse();
                    Weeping.Instance.hand.SetActive(true);

                    Weeping.Instance.hand.GetComponent<Animator>().Play("EyeHand2");
                }
                else if (transform.name == "Brush")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
                    Weeping.Instance.hand.SetActive(true);

                    Weeping.Instance.hand.GetComponent<Animator>().Play("BrushHand");
                }
                else if (transform.name == "Cotton")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
                    // eyeLinerCounter becomes 1 after the first cotton pass, which selects the
                    // CottonHand1 hint instead of CottonHand.
                    if (Weeping.Instance.eyeLinerCounter>0)
                    {
                        Weeping.Instance.hand.SetActive(true);

                        Weeping.Instance.hand.GetComponent<Animator>().Play("CottonHand1");
                    }
                    else
                    {
                        Weeping.Instance.hand.SetActive(true);

                        Weeping.Instance.hand.GetComponent<Animator>().Play("CottonHand");
                    }
                }
                else if (transform.name == "Sponge")
                {
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);

                    Weeping.Instance.hand.SetActive(true);

                    Weeping.Instance.hand.GetComponent<Animator>().Play("SpongHand");
                }
            }
        }
    }

    /// <summary>
    /// Handles drops onto a base; rubbing is handled in OnTriggerStay2D instead.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Rub items return before the drop checks, which would otherwise also compare them against
        // itemDropBase.
        if (actionOnItem == ActionOnItem.DragRubExit)
        {
            return;
        }

        // Drops are matched by GameObject name, not by reference, so any collider whose object
        // shares the base's name counts. isItemInstantiated limits this to one spawn.
        if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.DragDrop &&
            !isItemInstantiated)
        {
            isItemInstantiated = true;
            // Created without a parent at the base's world position, with its scale then forced to
            // one.
            GameObject spawnedItem = Instantiate(itemToSpawn, itemDropBase.transform.position, Quaternion.identity);
            spawnedItem.transform.localScale = Vector3.one;
        }

        // In the facial scene, a bottle dropped on the eye hides itself and shows
        // itemActiveOnCollision. It finishes two seconds later through RemoveEyeDropBottle or
        // RemoveEyeDropBottle2, which must exist under exactly these names.
        if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.SimpleDragDrop &&
            !isItemInstantiated)
        {
            isItemInstantiated = true;
            if (GameManager.Instance.currentState == GameManager.GameState.FacialScene)
            {
                if (transform.name == "bottle Left")
                {
                    Invoke("RemoveEyeDropBottle", 2.0f);
                    gameObject.SetActive(false);
                    itemActiveOnCollision.SetActive(true);
                }
                else if (transform.name == "bottle Right")
                {
                    Invoke("RemoveEyeDropBottle2", 2.0f);
                    gameObject.SetActive(false);
                    itemActiveOnCollision.SetActive(true);
                    // Turning off the second eye's collider stops any further drop on that eye.
                    Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D>().enabled = false;

                }
               
            }
        }
    }

    private void ParticelDeactiveLocker()
    {
    }

    private void SecretChatWithHoody()
    {
        // The lock flag is stored as the string "False", not as a bool.
        GameManager.Instance.gameStats.IsLevel4locked = "False";
    }

    //for rubing
    private void OnTriggerStay2D(Collider2D other)
    {
        // A rub starts once per contact: isRubbing latches until OnTriggerExit2D. So the bar timer
        // and the 0.03 fades below run on the first qualifying stay event, not on every physics
        // step. itemToRub is matched by name.
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit && !isRubbing && userRub)
        {
            isRubbing = true;

            // The first tick runs at once with zero delay, then repeats every
            // timeToCompleteRubbing seconds until OnTriggerExit2D or bar completion cancels it.
            InvokeRepeating("StartFillingBar", 0, timeToCompleteRubbing);

            if (GameManager.Instance.currentState == GameManager.GameState.FacialScene)
            {
                if (transform.name == "TissueDragable")
                {
                    if (!SoundManager.Instance.oneshot.isPlaying)
                    {
                    }

                    // eyeCounter picks the tear overlay to fade: 0 is the first, 1 the second.
                    // Each contact lowers its alpha by 0.03, for example from 1 to 0.97.
                    if (Weeping.Instance.eyeCounter == 0)
                    {
                        Color col = Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image>().color;
                        col.a -= 0.03f;
                        Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image>().color = col;
                        if (Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image>().color.a == 1)
                        {
                            other.gameObject.SetActive(false);

                            //reset Starting Value
                            GetComponent<RectTransform>().position = startPosition;
                        }
                    }
                    else if (Weeping.Instance.eyeCounter == 1)
                    {
                        Color col = Weeping.Instance.secondWaterRemoveWithTissue.GetComponent<Image>().color;
                        col.a -= 0.03f;
                        Weeping.Instance.secondWaterRemoveWithTissue.GetComponent<Image>().color = col;
                    }
                }
                else if (transform.name == "Brush")
                {
                    if (!SoundManager.Instance.oneshot.isPlaying)
                    {
                    }

                    // Brush contact trades opacity between the two hair images by 0.03 each: the
                    // messy one fades while the tidy one gains alpha.
                    Color col11 = Weeping.Instance.messiHair.GetComponent<Image>().color;
                    col11.a -= 0.03f;
                    Weeping.Instance.messiHair.GetComponent<Image>().color = col11;

                    Color col2 = Weeping.Instance.goodHair.GetComponent<Image>().color;
                    col2.a += 0.03f;
                    Weeping.Instance.goodHair.GetComponent<Image>().color = col2;
                }


                // These are separate ifs rather than else-ifs, but the name tests exclude each
                // other, so at most one tool branch runs.
                if (transform.name == "Cotton")
                {
                    if (!SoundManager.Instance.oneshot.isPlaying)
                    {
                    }
                    // Same two-pass scheme as the tissue: eyeLinerCounter 0 fades the first liner
                    // overlay, 1 the second.
                    if (Weeping.Instance.eyeLinerCounter == 0)
                    {
                        Color col = Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image>().color;
                        col.a -= 0.03f;
                        Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image>().color = col;
                        if (Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image>().color.a == 1)
                        {
                            other.gameObject.SetActive(false);
                            //reset Starting Value
                            GetComponent<RectTransform>().position = startPosition;
                        }
                    }
                    else if (Weeping.Instance.eyeLinerCounter == 1)
                    {
                        Color col = Weeping.Instance.secondEyeLinerRemoveWithCotton.GetComponent<Image>().color;
                        col.a -= 0.03f;
                        Weeping.Instance.secondEyeLinerRemoveWithCotton.GetComponent<Image>().color = col;
                    }
                }

                if (transform.name == "Sponge")
                {
                    if (!SoundManager.Instance.oneshot.isPlaying)
                    {
                    }

                    // The sponge has a single dirt overlay, so it needs no counter.
                    Color col = Weeping.Instance.thirdDirtRemoveWithSponge.GetComponent<Image>().color;
                    col.a -= 0.03f;
                    Weeping.Instance.thirdDirtRemoveWithSponge.GetComponent<Image>().color = col;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the target stops the ticks but keeps the bar's fill and visibility, so
        // re-entering resumes from the same amount.
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit)
        {
            isRubbing = false;
            CancelInvoke("StartFillingBar");
        }
    }

    private void ParticelDeactive()
    {
    }

    private void ParticelDeactiveForDressUp()
    {
    }
    
    /// <summary>
    /// Each tick shows the bar if it is hidden, adding no fill, or else adds 0.02 to the first
    /// child's Image fillAmount. The bar needs an Image on its first child.
    /// </summary>
    void StartFillingBar()
    {

        if (!barFiller.activeInHierarchy)
        {
            barFiller.SetActive(true);
        }
        else
        {
            //update fill amount
            barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount + 0.02f;

            // Completion needs a full bar and an active drag. Image clamps fillAmount to the 0 to
            // 1 range, so ticks keep running at full until userRub is true.
            if (barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1 && userRub)
            {
                //start working and fill box
                CancelInvoke("StartFillingBar");
                // Hides and zeroes the bar 0.2 seconds later, so the next rub starts empty.
                Invoke("ResetBarFiller", 0.2f);
                //reset Starting Value
                GetComponent<RectTransform>().position = startPosition;

                // Each tool branch completes its step, plays the completion particles and sound,
                // and enables the next tool's InteractableItem.
                if (GameManager.Instance.currentState == GameManager.GameState.FacialScene)
                {
                    //as player will rub added watter will lessen from skin and more he will rub more watter
                    if (transform.name == "TissueDragable")
                    {
                        // The tissue runs twice. First completion: eyeCounter goes 0 to 1 and the
                        // colliders switch to the second eye. Second completion: the tissue step
                        // finishes, the left bottle's component is enabled and the eye-drop hint
                        // plays.
                        if (Weeping.Instance.eyeCounter > 0)
                        {
                            Weeping.Instance.dragableEyeDropBottleLeft.GetComponent<InteractableItem>().enabled = true;

                            Weeping.Instance.secondWaterRemoveWithTissue.SetActive(false);
                            gameObject.GetComponent<TransitionMove>().playForward();
                            // Disabling this component stops the EventSystem from delivering drag
                            // events to the finished tool.
                            gameObject.GetComponent<InteractableItem>().enabled = false;
                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Weeping.Instance.hand.SetActive(true);

                            // The first eye's collider is reactivated so the next tool can target
                            // it again.
                            Weeping.Instance.eyeCollider1.SetActive(true);
                            Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D>().enabled = true;

                            Weeping.Instance.hand.GetComponent<Animator>().Play("EyeHand");
                            Weeping.Instance.isTissueComplete = true;
                            //particle system
                            GameManager.Instance.taskCompleteParticle.Play();
                            //voice
                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Invoke("ParticelDeactive", 2.0f);
                        }
                        else
                        {
                            //particle system
                            GameManager.Instance.taskCompleteParticle.Play();
                            //voice
                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Invoke("ParticelDeactive", 2.0f);

                            Weeping.Instance.eyeCounter += 1;
                            Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D>().enabled = false;
                            Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D>().enabled = true;
                            Weeping.Instance.firstWaterRemoveWithTissue.SetActive(false);
                        }
                    }
                    //as player will rub added mail will lessen from skin and more he will rub more watter
                    //and messy hair will rmeove as well
                    if (transform.name == "Brush")
                    {
                        // Finishing the brush enables the eye-drop bottle and cotton components,
                        // hides the messy hair and sets the tidy hair's alpha high enough to show
                        // it fully.
                        Weeping.Instance.dragableEyeDropBottle.GetComponent<InteractableItem>().enabled = true;

                        Weeping.Instance.messiHair.SetActive(false);
                        Color cline = Weeping.Instance.goodHair.GetComponent<Image>().color;
                        cline.a = 255;
                        Weeping.Instance.goodHair.GetComponent<Image>().color=cline;
                        Weeping.Instance.cottonDragable.GetComponent<InteractableItem>().enabled = true;
                        Weeping.Instance.isCombComplete = true;
                        //particle system
                        GameManager.Instance.taskCompleteParticle.Play();
                       
                        Invoke("ParticelDeactive", 2.0f);
                        ///animation

                        gameObject.GetComponent<TransitionMove>().playForward();

                        //Object deactivated
                        gameObject.GetComponent<InteractableItem>().enabled = false;

                        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                        Weeping.Instance.hand.SetActive(true);

                        Weeping.Instance.hand.GetComponent<Animator>().Play("CottonHand");
                    }

                    if (transform.name == "Cotton")
                    {
                        // Like the tissue: the first pass bumps eyeLinerCounter and switches to
                        // the second eye's collider, and the second pass finishes the cotton step
                        // and enables the sponge.
                        if (Weeping.Instance.eyeLinerCounter > 0)
                        {
                            Weeping.Instance.secondEyeLinerRemoveWithCotton.SetActive(false);
                            Weeping.Instance.spongeDragable.GetComponent<InteractableItem>().enabled = true;

                            gameObject.GetComponent<TransitionMove>().playForward();

                            //Object deactivated
                            gameObject.GetComponent<InteractableItem>().enabled = false;

                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Weeping.Instance.hand.SetActive(true);

                            Weeping.Instance.isCottonComplete = true;

                            GameManager.Instance.taskCompleteParticle.Play();
                            //voice
                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Invoke("ParticelDeactive", 2.0f);

                            Weeping.Instance.hand.GetComponent<Animator>().Play("SpongHand");
                        }
                        else
                        {
                            //particle system
                            GameManager.Instance.taskCompleteParticle.Play();
                            //voice
                            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                            Invoke("ParticelDeactive", 2.0f);

                            Weeping.Instance.eyeLinerCounter += 1;
                            Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D>().enabled = false;
                            Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D>().enabled = true;

                            Weeping.Instance.firstEyeLinerRemoveWithCotton.SetActive(false);
                        }
                    }

                    //as player rub added bute will be gone and lip will become happy smily
                    if (transform.name == "Sponge")
                    {
                        // The sponge is the last tool: it shows the level-complete button, swaps
                        // the sad lips for the happy ones and hides the hand hint.
                        Weeping.Instance.thirdDirtRemoveWithSponge.SetActive(false);

                        ///animation

                        gameObject.GetComponent<TransitionMove>().playForward();

                        gameObject.GetComponent<InteractableItem>().enabled = false;
                        Weeping.Instance.levelCompleteButton.SetActive(true);
                        //voice
                        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

                        Weeping.Instance.happyLips.SetActive(true);
                        Weeping.Instance.sadLips.SetActive(false);

                        Weeping.Instance.hand.SetActive(false);

                        Weeping.Instance.isSpongeComplete = true;
                        //particle system
                        GameManager.Instance.taskCompleteParticle.Play();

                        Invoke("ParticelDeactive", 2.0f);
                    }
                }
            }
        }
    }






    //bar logic
    private void ResetBarFiller()
    {
        //hide bar
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        // The fill is zeroed before hiding, so StartFillingBar's next showing tick begins from an
        // empty bar.
        barFiller.SetActive(false);

    }

    /// <summary>
    /// Runs two seconds after the left bottle lands. It hides the in-eye bottle, reactivates
    /// dragableEyeDropBottle, clears the left red eye and shows the next hand hint.
    /// </summary>
    private void RemoveEyeDropBottle()
    {
        itemActiveOnCollision.SetActive(false);
        Weeping.Instance.dragableEyeDropBottle.SetActive(true);
        Weeping.Instance.redEyeLeft.SetActive(false);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

        Weeping.Instance.hand.SetActive(true);

        Weeping.Instance.hand.GetComponent<Animator>().Play("EyeHand2");
    }
   /// <summary>
   /// Runs two seconds after the right bottle lands and completes the eye-drop step. It returns
   /// this item to its start, closes the cap, reveals the hair brush, clears the right red eye and
   /// points the hand at the brush.
   /// </summary>
   private void RemoveEyeDropBottle2()
    {
        //particle system
        GameManager.Instance.taskCompleteParticle.Play();
        Invoke("ParticelDeactive", 2.0f);
        Weeping.Instance.isEyeDropComplete = true;
        Weeping.Instance.dragableEyeDropBottle.SetActive(true);
        //reset Starting Value
        GetComponent<RectTransform>().position = startPosition;
        // The bottle object is visible again, but with its component disabled it no longer
        // receives drag events.
        Weeping.Instance.dragableEyeDropBottle.GetComponent<InteractableItem>().enabled = false;
        Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate>().playReverse();
        itemActiveOnCollision.SetActive(false);
        Weeping.Instance.hairBrush.SetActive(true);
        Weeping.Instance.redEyeRight.SetActive(false);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
        Weeping.Instance.hand.SetActive(true);

        Weeping.Instance.hand.GetComponent<Animator>().Play("BrushHand");
        // Schedules PlayOhSound by name 0.7 seconds later.
        Invoke("PlayOhSound", 0.7f);
    }
    private void PlayOhSound()
    {
    }
}
