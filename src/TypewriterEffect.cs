/*
 * Reveals a UI Text's starting string one character per TypingInterval. Awake stores and blanks
 * the text, a caller runs Typewriter as a coroutine, and Finished reports full display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypewriterEffect : MonoBehaviour
{
    private Text text_comp;
    public float TypingInterval;
    private string text;

    private void Awake()
    {
        text_comp = GetComponent<Text>();
        text = text_comp.text;
        text_comp.text = "";
    }

    /// <summary>
    /// Clears only the display; the stored string stays, so Typewriter can replay it.
    /// </summary>
    public void Reset()
    {
        text_comp.text = "";
    }

    public IEnumerator Typewriter()
    {
        foreach (char t in text)
        {
            text_comp.text += t;
            yield return new WaitForSeconds(TypingInterval);
        }
    }

    public bool Finished()
    {
        return text_comp.text == text;
    }
}
