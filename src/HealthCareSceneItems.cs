/*
 * Lets the player drag a scene item onto a target collider to carry out a care step, choosing the
 * behaviour from the GameObject's name. OnBeginDrag records the start position and hides that
 * item's entry in hands. OnDrag moves the item under the pointer, and OnEndDrag snaps it back. The
 * trigger callbacks then act on HealthCareScene.Instance. The tissue must stay on its target while
 * a repeating invoke fills a counter, while the other items act as soon as they enter. Finishing
 * the tissue step switches entries of mainGridItems and shows hands[1].
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HealthCareSceneItems : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Local position captured when a drag begins; releasing the item and finishing each step put
    /// it back here.
    /// </summary>
    Vector3 startPosition;
    Vector2 pos;
    /// <summary>
    /// Found once in Start through the "Canvas" tag; OnDrag needs it to map the pointer.
    /// </summary>
    Canvas myCanvas;
    /// <summary>
    /// Only a trigger contact with exactly this object counts, and any other overlapping collider
    /// is ignored.
    /// </summary>
    public GameObject myCollider;

    /// <summary>
    /// True while the tissue's fill timer runs. OnTriggerStay2D fires every physics step, so this
    /// flag makes it start the repeating invoke just once per contact.
    /// </summary>
    bool isRubbing;
    /// <summary>
    /// Progress from 0 to 1, raised by 0.05 per tick. It is reset only when it completes, so
    /// progress made before the tissue leaves the target carries over to the next contact.
    /// </summary>
    float barFillerCounter;
    /// <summary>
    /// Seconds between fill ticks. Reaching 1 takes about 20 ticks, so with the default 0.1 the
    /// tissue must stay on the target for roughly 2 seconds in total.
    /// </summary>
    public float timeToCompleteRubbing = 0.1f;

    // Use this for initialization
    void Start()
    {
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = this.GetComponent<RectTransform>().localPosition;

        // Each item hides its own entry in hands, indices 0 to 4 in the order Tissue, ThermoMeter,
        // Injection, BpOperator, Soup. The tissue also swaps the roll's sprite and resizes it to
        // the new sprite.
        if (this.transform.name == "Tissue")
        {
            HealthCareScene.Instance.hands[0].SetActive(false);
            HealthCareScene.Instance.tissueRoll.sprite = HealthCareScene.Instance.tissueSprite;
            HealthCareScene.Instance.tissueRoll.SetNativeSize();
        }
        else if (this.transform.name == "ThermoMeter")
        {
            HealthCareScene.Instance.hands[1].SetActive(false);
        }
        else if (this.transform.name == "Injection")
        {
            HealthCareScene.Instance.hands[2].SetActive(false);

        }
        else if (this.transform.name == "BpOperator")
        {
            HealthCareScene.Instance.hands[3].SetActive(false);
        }
        else if (this.transform.name == "Soup")
        {
            HealthCareScene.Instance.hands[4].SetActive(false);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Converts the mouse position into the canvas's local space through the canvas camera,
        // then back to world space, so the item follows the pointer whatever the canvas scale.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition,
            myCanvas.worldCamera, out pos);
        this.transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Every release snaps the item back to its start, and the tissue also restores the roll
        // sprite it swapped in OnBeginDrag.
        this.GetComponent<RectTransform>().localPosition = startPosition;
        if (this.transform.name == "Tissue")
        {
            HealthCareScene.Instance.tissueRoll.sprite = HealthCareScene.Instance.tissueRollSprite;
            HealthCareScene.Instance.tissueRoll.SetNativeSize();
        }
    }

    /// <summary>
    /// For the tissue, entering the target only starts the looping sound, and progress is driven
    /// from OnTriggerStay2D. Every other item finishes its step here on entry.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (this.transform.name == "Tissue")
        {
            if (other.gameObject == myCollider)
            {
                SoundManager.Instance.otherLoop.Play();
            }
        }
        else
        {
            if (other.gameObject == myCollider)
            {
                if (this.transform.name == "ThermoMeter")
                {
                    HealthCareScene.Instance.thermoMeter.playForward();
                    HealthCareScene.Instance.PlayMainGridItemsTransition(false);
                    HealthCareScene.Instance.subGridThermoMeter.SetActive(true);
                    this.GetComponent<RectTransform>().localPosition = startPosition;
                }
                else if (this.transform.name == "Injection")
                {
                    this.GetComponent<RectTransform>().localPosition = startPosition;
                    HealthCareScene.Instance.injectionPanel.SetActive(true);
                }
                else if (this.transform.name == "BpOperator")
                {
                    // Switches off entry 3 of mainGridItems before the checker appears, and
                    // ShowBPOperatorCounter is called by name on the scene 2 seconds later.
                    HealthCareScene.Instance.mainGridItems[3].enabled = false;
                    this.GetComponent<RectTransform>().localPosition = startPosition;
                    HealthCareScene.Instance.bpChecker.SetActive(true);
                    HealthCareScene.Instance.Invoke("ShowBPOperatorCounter", 2.0f);
                }
                else if (this.transform.name == "Soup")
                {
                    HealthCareScene.Instance.mainGridItems[4].enabled = false;
                    this.GetComponent<RectTransform>().localPosition = startPosition;
                    HealthCareScene.Instance.soupPanel.SetActive(true);
                }
                else if (this.transform.name == "1" ||
                    this.transform.name == "5" ||
                    this.transform.name == "7")
                {
                    // Items named "1", "5" and "7" each add one to soupItemsCounter and disable
                    // this component. Once the count reaches 3, for example after all three have
                    // landed, the soup panel's Animator starts and ReverseSoupPanel runs 5 seconds
                    // later.
                    SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                    GameManager.Instance.taskCompleteParticle.Play();
                    this.GetComponent<RectTransform>().localPosition = startPosition;
                    HealthCareScene.Instance.soupItemsCounter += 1;
                    this.enabled = false;

                    if (HealthCareScene.Instance.soupItemsCounter >= 3)
                    {
                        HealthCareScene.Instance.soupPanel.GetComponent<Animator>().enabled = true;
                        HealthCareScene.Instance.Invoke("ReverseSoupPanel", 5.0f);
                    }
                }

            }
        }

    }

    /// <summary>
    /// The isRubbing guard lets only the first call of a contact schedule StartFillingBar, which
    /// runs at once and then every timeToCompleteRubbing seconds.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (this.transform.name == "Tissue")
        {
            if (other.gameObject == myCollider)
            {
                if (!isRubbing)
                {
                    isRubbing = true;
                    InvokeRepeating("StartFillingBar", 0f, timeToCompleteRubbing);
                }
            }
        }


    }

    /// <summary>
    /// Leaving the target stops the sound and the timer but keeps barFillerCounter.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (this.transform.name == "Tissue")
        {
            if (other.gameObject == myCollider)
            {
                SoundManager.Instance.otherLoop.Stop();
                isRubbing = false;
                CancelInvoke("StartFillingBar");
            }
        }

    }
    /// <summary>
    /// At 1 the counter resets, the timer stops and the item returns to its start. For the tissue
    /// it then shows hands[1], plays the completion sound and particles, hides the nose, switches
    /// mainGridItems from entry 0 to entry 1 and restores the roll sprite.
    /// </summary>
    void StartFillingBar()
    {
        barFillerCounter += 0.05f;
        if (barFillerCounter >= 1f)
        {
            barFillerCounter = 0f;
            CancelInvoke("StartFillingBar");
            this.GetComponent<RectTransform>().localPosition = startPosition;
            if (this.transform.name == "Tissue")
            {
                HealthCareScene.Instance.hands[1].SetActive(true);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.taskCompleteParticle.Play();
                HealthCareScene.Instance.nose.gameObject.SetActive(false);
                HealthCareScene.Instance.mainGridItems[0].enabled = false;
                HealthCareScene.Instance.mainGridItems[1].enabled = true;
                HealthCareScene.Instance.tissueRoll.sprite = HealthCareScene.Instance.tissueRollSprite;
                HealthCareScene.Instance.tissueRoll.SetNativeSize();
            }
        }
    }
}
