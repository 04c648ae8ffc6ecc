/*
 * Neon sign text that breaks: RunMenuTextReplacement replaces its text letter by letter with the
 * target text, one letter a frame, as a flickering sign coming on.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class MenuNeonBreaking : MonoBehaviour
{
    public TMP_Text _text;
    public string _targetText;

    public void RunMenuTextReplacement()
    {
        if (_text == null)
            _text = GetComponent<TMP_Text>();
        if (_text != null)
            StartCoroutine(Replace(string.IsNullOrEmpty(_targetText) ? _text.text : _targetText));
    }

    IEnumerator Replace(string target)
    {
        for (int i = 0; i <= target.Length; i++)
        {
            _text.text = target.Substring(0, i);
            yield return null;
        }
    }
}
