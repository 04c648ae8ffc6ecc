using UnityEngine;

public class UIShine : MonoBehaviour {
    public Transform holder;
    public Vector3 _holderStartScale = new Vector3(0.4f, 0.4f, 0.4f);
    public Animator shineAnim;

}
