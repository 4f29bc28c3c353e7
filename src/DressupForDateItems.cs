/*
 * Makes a main-grid item draggable across the tagged Canvas and, when it is dropped onto its
 * assigned collider, opens that item's sub-grid. Behaviour branches on the GameObject's name:
 * Hair, Dress, Shoes, Bag or Lipstick selects index 0 to 4 in DressupForDate's hands array, plus
 * the matching flags and grids. Starting a drag hides that item's hint hand. The item returns to
 * where the drag began both when the drag ends and when the trigger fires.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DressupForDateItems : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Local position captured at drag start, which both OnEndDrag and the trigger handler restore.
    /// </summary>
    Vector3 startPosition;
    Vector2 pos;
    /// <summary>
    /// Looked up once in Start by the "Canvas" tag; the drag math needs its RectTransform and
    /// worldCamera.
    /// </summary>
    Canvas myCanvas;
    /// <summary>
    /// Only a 2D trigger contact with this exact object counts as a drop.
    /// </summary>
    public GameObject myCollider;

    // Start is called before the first frame update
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
        startPosition = GetComponent<RectTransform>().localPosition;
        if(transform.name == "Hair")
        {
            DressupForDate.Instance.hands[0].SetActive(false);
        }
        else if (transform.name == "Dress")
        {
            // The done flags are set as soon as a drag starts, whether or not the drop later
            // succeeds.
            DressupForDate.Instance.isDressDone = true;
            DressupForDate.Instance.hands[1].SetActive(false);
        }
        else if (transform.name == "Shoes")
        {
            DressupForDate.Instance.isShoesDone = true;
            DressupForDate.Instance.hands[2].SetActive(false);
        }
        else if (transform.name == "Bag")
        {
            DressupForDate.Instance.isBagDone = true;
            DressupForDate.Instance.hands[3].SetActive(false);
        }
        else if (transform.name == "Lipstick")
        {
            DressupForDate.Instance.isLipstickDone = true;
            DressupForDate.Instance.hands[4].SetActive(false);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Turns the mouse position into canvas-local coordinates, then back into world space, so
        // the item follows the pointer whatever the canvas scale or camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(((RectTransform)myCanvas.transform), Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Restoring the local position rather than the world position puts the item back in its
        // grid slot.
        GetComponent<RectTransform>().localPosition = startPosition;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == myCollider)
        {
            // Hides the main grid before enabling the chosen body part and its sub-grid.
            DressupForDate.Instance.PlayMainGridItemsTransition(false);
            DressupForDate.Instance.mainGrid.SetActive(false);
            if (transform.name == "Hair")
            {
                DressupForDate.Instance.hair.gameObject.SetActive(true);
                DressupForDate.Instance.subGridHair.SetActive(true);
                // A normalized value of 1 scrolls the sub-grid's ScrollRect, found on its first
                // child, to the top, so each opening starts at the first entry.
                DressupForDate.Instance.subGridHair.transform.GetChild(0).GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
            }
            else if (transform.name == "Dress")
            {
                DressupForDate.Instance.dress.gameObject.SetActive(true);
                DressupForDate.Instance.subGridDress.SetActive(true);
                DressupForDate.Instance.subGridDress.transform.GetChild(0).GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
            }
            else if (transform.name == "Shoes")
            {
                DressupForDate.Instance.shoes.gameObject.SetActive(true);
                DressupForDate.Instance.subGridShoes.SetActive(true);
                DressupForDate.Instance.subGridShoes.transform.GetChild(0).GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
            }
            else if (transform.name == "Bag")
            {
                DressupForDate.Instance.bag.gameObject.SetActive(true);
                DressupForDate.Instance.subGridBag.SetActive(true);
                DressupForDate.Instance.subGridBag.transform.GetChild(0).GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
            }
            else if (transform.name == "Lipstick")
            {
                DressupForDate.Instance.lipStick.gameObject.SetActive(true);
                DressupForDate.Instance.subGridLipstick.SetActive(true);
                DressupForDate.Instance.subGridLipstick.transform.GetChild(0).GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
            }
            // Snaps back on the drop itself, so the item is already home when OnEndDrag restores
            // the same position.
            GetComponent<RectTransform>().localPosition = startPosition;
        }
    }
}
