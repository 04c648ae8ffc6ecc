/*
 * Shows trophy sprites on a location screen, each enabled from the skeleton keys the player holds,
 * and keeps the trophy holder's scale tied to the main camera's orthographic size. Start hides
 * every sprite, and RefreshTrophies re-enables them from GlobalScripts. LateUpdate rescales the
 * holder only while SetTrophyDisplayVisible has marked the display visible.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;


public class MenuScreenLocationTrophyDisplay : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		this.trophySpriteMikey_Yellow.enabled = false;
		this.trophySpriteMikey_Red.enabled = false;
		this.trophySpriteMikey_Violet.enabled = false;
		this.trophySpriteMikey_Green.enabled = false;
		this.trophySpriteMikey_Raz.enabled = false;
		this.trophySpriteRaz_FlowerBottle.enabled = false;
		this.trophySpriteRaz_PaperMask.enabled = false;
		this.trophySpriteRaz_PeridotCrystal.enabled = false;
		this.trophySpriteRaz_RedDoll.enabled = false;
		this.trophySpriteRaz_ShotGlass.enabled = false;
		this.trophySprite_Notebook.enabled = false;
	}

	/// <summary>
	/// The flag also gates LateUpdate's rescaling, so a hidden display stops following the camera.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTrophyDisplayVisible(bool visible)
	{
		this._isVisible = visible;
		this.trophyHolder.gameObject.SetActive(visible);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LateUpdate()
	{
		if (this._isVisible)
		{
			this.UpdateTrophyScalePosition();
		}
	}

	/// <summary>
	/// The scale is 4.5 divided by the orthographic size, which offsets camera zoom: size 4.5 gives
	/// scale 1 and size 9 gives 0.5, and a size of 0 would give infinite scale.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTrophyScalePosition()
	{
		float orthographicSize = Globals.Instance.MainCamera.orthographicSize;
		this.trophyHolder.localScale = Vector3.one / orthographicSize * 4.5f;
	}

	/// <summary>
	/// Four sprites follow the MIKEY key, six follow the RAZ key (starting with
	/// trophySpriteMikey_Raz), and the notebook follows the Notebook skeleton.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshTrophies()
	{
		GlobalScripts main = GlobalScripts.Main;
		this.trophySpriteMikey_Yellow.enabled = main.HasSkeletonKey("MIKEY");
		this.trophySpriteMikey_Red.enabled = main.HasSkeletonKey("MIKEY");
		this.trophySpriteMikey_Violet.enabled = main.HasSkeletonKey("MIKEY");
		this.trophySpriteMikey_Green.enabled = main.HasSkeletonKey("MIKEY");
		this.trophySpriteMikey_Raz.enabled = main.HasSkeletonKey("RAZ");
		this.trophySpriteRaz_FlowerBottle.enabled = main.HasSkeletonKey("RAZ");
		this.trophySpriteRaz_PaperMask.enabled = main.HasSkeletonKey("RAZ");
		this.trophySpriteRaz_PeridotCrystal.enabled = main.HasSkeletonKey("RAZ");
		this.trophySpriteRaz_RedDoll.enabled = main.HasSkeletonKey("RAZ");
		this.trophySpriteRaz_ShotGlass.enabled = main.HasSkeletonKey("RAZ");
		this.trophySprite_Notebook.enabled = main.HasSkeleton(Skeleton.Notebook);
	}

	public LocationBGManager bgManager;

	public RectTransform trophyHolder;

	public LocationData locationWhitesRoom;

	public Image trophySpriteMikey_Yellow;

	public Image trophySpriteMikey_Red;

	public Image trophySpriteMikey_Violet;

	public Image trophySpriteMikey_Green;

	public Image trophySpriteMikey_Raz;

	public Image trophySpriteRaz_FlowerBottle;

	public Image trophySpriteRaz_PaperMask;

	public Image trophySpriteRaz_PeridotCrystal;

	public Image trophySpriteRaz_RedDoll;

	public Image trophySpriteRaz_ShotGlass;

	public Image trophySprite_Notebook;

	public const string ID_MIKEY = "MIKEY";

	public const string ID_RAZ = "RAZ";

	/// <summary>
	/// Orthographic size at which the holder's scale is 1; the scaling code uses the literal 4.5,
	/// which has the same value.
	/// </summary>
	public const float CAM_ORTHO_DEFAULT = 4.5f;

	public const float SHAKYCAM_MULTIPLIER = -100f;

	/// <summary>
	/// False by default, so no rescaling happens until SetTrophyDisplayVisible(true) is called.
	/// </summary>
	public bool _isVisible;
}
