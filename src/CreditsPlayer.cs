/*
 * Scrolls a credits roll upward by raising creditsMover's local y each frame, starting from
 * creditsStartYPosition, until a stop height is reached, then snaps it back to the start.
 * InitCreditsPlayer launches the coroutine. The speed is chosen again each frame, so holding the
 * positive Y or X button fast-forwards only while it is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Runtime.CompilerServices;

public class CreditsPlayer : MonoBehaviour
{

    public Transform creditsMover;
    public Transform creditsEndToken;
    public float endWhenTokenReachesYValue;
    public float creditsStartYPosition;
    public float scrollSpeed;
    public float scrollSpeedFastForward;
    public string musicID;
    public SingleCreditObject creditPrefab;
    public PrismLight patronLight;
    public List<SingleCreditObject> _creditPool = new List<SingleCreditObject>();

    // One role of the roll ("Role/") with the names listed under it.
    public class CreditsEntry
    {
        public string name;
        public List<CreditsEntry> creditsList = new List<CreditsEntry>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<CreditsEntry> GetCreditItems()
    {
        // Each Role item opens a group; the Name items after it are listed in that group. Items their
        // platform hid (CreditsItem.Start) are left out.
        List<CreditsEntry> items = new List<CreditsEntry>();
        foreach (CreditsItem item in creditsMover.GetComponentsInChildren<CreditsItem>(true))
        {
            if (!item.gameObject.activeSelf) continue;
            if (item.itemType == CreditsItem.CreditsItemType.Role)
                items.Add(new CreditsEntry { name = item.tmp.text + "/" });
            else if (item.itemType == CreditsItem.CreditsItemType.Name && items.Count > 0)
                items[items.Count - 1].creditsList.Add(new CreditsEntry { name = item.tmp.text });
        }
        return items;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SingleCreditObject GetPooledObject()
    {
        foreach (SingleCreditObject pooled in _creditPool)
        {
            if (pooled != null && !pooled.gameObject.activeSelf)
            {
                pooled.gameObject.SetActive(true);
                return pooled;
            }
        }
        SingleCreditObject credit = Instantiate(creditPrefab, creditPrefab.transform.parent);
        credit.gameObject.SetActive(true);
        _creditPool.Add(credit);
        return credit;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetCredits() {
        creditsMover.localPosition = new Vector3(creditsMover.localPosition.x, creditsStartYPosition, creditsMover.localPosition.z);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitCreditsPlayer()
    {
        StartCoroutine(PlayCreditsRoutine());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator PlayCreditsRoutine()
    {
        ResetCredits();
        while (true)
        {
            // Speed up when we click!
            float internalCreditsScrollSpeed = scrollSpeed;
            if (eToileLevelHandler.GetInputAction(eToileLevelHandler.InputAction.PositiveYButton, true) ||
                eToileLevelHandler.GetInputAction(eToileLevelHandler.InputAction.PositiveXButton, true))
            {
                internalCreditsScrollSpeed = scrollSpeedFastForward;
            }
            // Speeds are in units per second; at 50 with a 0.02 second frame, the roll rises by 1.
            creditsMover.localPosition = new Vector3(creditsMover.localPosition.x, creditsMover.localPosition.y + (internalCreditsScrollSpeed * Time.deltaTime), creditsMover.localPosition.z);
            // A zero endWhenTokenReachesYValue means stop at creditsEndToken's local y; with the
            // token at 3000, the loop ends once the mover reaches 3000.
            if (creditsMover.localPosition.y >= (endWhenTokenReachesYValue == 0 ? creditsEndToken.localPosition.y : endWhenTokenReachesYValue))
                break;
            yield return null;
        }
        ResetCredits();
    }

}
