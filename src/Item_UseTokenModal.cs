/*
 * Modal asking to use a token on an item; it starts (and is reset) hidden.
 */
using UnityEngine;

public class Item_UseTokenModal : MonoBehaviour
{
    public GameObject _modal;

    public void Start()
    {
        if (_modal != null)
            _modal.SetActive(false);
    }
}
