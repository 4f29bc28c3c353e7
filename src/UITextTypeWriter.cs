using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text into the Text on this object one letter at a time.
/// </summary>
public class UITextTypeWriter : MonoBehaviour
{
    public float letterDelay = 0.05f;

    /// <summary>
    /// A new call stops the text being typed and starts over with this one.
    /// </summary>
    public void StartTyping(string text)
    {
        StopAllCoroutines();
        StartCoroutine(TypeText(text));
    }

    IEnumerator TypeText(string text)
    {
        Text label = GetComponent<Text>();
        label.text = "";
        foreach (char letter in text)
        {
            label.text += letter;
            yield return new WaitForSeconds(letterDelay);
        }
    }
}
