/*
 * Slides an alert panel sideways to show or hide it. SetAlert swaps the text. SetAlertVisible
 * either places internalHolder at once or runs a coroutine that eases it over easeTime from its
 * current spot to either the start position or slideDist to the right of it.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class PlayerUIAlert : MonoBehaviour
{
  public TextMeshPro textBox;

  public AxKLocalizedText textBox_Localized;
  
  public RectTransform internalHolder;
  
  public float slideDist = 20f;
  
  public float easeTime = 0.5f;

  public Vector3 _startPos;

  public bool _isVisible = false;
  
  public Coroutine _internalHolderMoveRoutine;

  public void Start()
  {
    // The resting, hidden position; the visible position is this plus slideDist along x.
    _startPos = internalHolder.localPosition;
  }

  public void SetAlert(PlayerUIAlert.AlertContent newContent)
  {
    this.textBox.text = newContent.text;
  }

  public void SetAlertVisible(bool visible, bool animate)
  {
    // Animated calls that repeat the current state do nothing. Non-animated calls always snap to
    // place.
    if (_isVisible == visible && animate == true)
    {
      return;
    }

    _isVisible = visible;

    if (animate == true)
    {
      // Stops any running slide so only one coroutine moves the holder.
      if (_internalHolderMoveRoutine != null)
      {
        StopCoroutine(_internalHolderMoveRoutine);
      }

      _internalHolderMoveRoutine = StartCoroutine(MoveRoutine());
    }
    else
    {
      internalHolder.localPosition = _startPos + (visible ? Vector3.right * slideDist : Vector3.zero);
    }

    IEnumerator MoveRoutine()
    {
      Vector3 from = internalHolder.localPosition;
      Vector3 to = _startPos + (visible ? Vector3.right * slideDist : Vector3.zero);
      float timer = 0f;

      while (timer < easeTime)
      {
        timer += Time.deltaTime;
        // The movement is linear. Lerp clamps its factor, and the end position is set exactly
        // after the loop.
        internalHolder.localPosition = Vector3.Lerp(from, to, timer / easeTime);
        yield return null;
      }

      internalHolder.localPosition = to;
      _internalHolderMoveRoutine = null;
    }
  }

  public class AlertContent
  {
    public string text;
  }
}
