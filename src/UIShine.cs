using UnityEngine;

public class UIShine : MonoBehaviour {
    public Transform holder;
    public Vector3 _holderStartScale = new Vector3(0.4f, 0.4f, 0.4f);
    public Animator shineAnim;

    // Each time the shine shows, its holder starts from its start scale and its animation plays from the start.
    public void OnEnable() {
        if (holder) holder.localScale = _holderStartScale;
        if (shineAnim) shineAnim.Play(shineAnim.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0f);
    }
}
