/*
 * Eye sprites and the UI Image that shows one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvilEye_Icon : MonoBehaviour 
{
	public Sprite[] eyeSprites;
	public Image eyeImage;
}
