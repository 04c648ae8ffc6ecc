/*
 * Bridge between a UI element and its graphics animator: the effector tells whether the element
 * is drawn highlighted.
 */
using UnityEngine;

public class UIGraphicsAnimatorBridge : MonoBehaviour
{
	public class Effector
	{
		public bool highlighted;
	}

	public Effector _effector = new Effector();
}
