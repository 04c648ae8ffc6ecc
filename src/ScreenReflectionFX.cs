/*
 * Renders a mirrored copy of the main camera's view into a render texture, reflected across this
 * object's plane. Update keeps the texture matched to the screen size. Paint places this camera 25
 * units behind the plane, copies the orthographic settings, and sets a mirrored view matrix.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[ExecuteAlways]
public class ScreenReflectionFX : MonoBehaviour
{
	public Camera _cam;
	public RenderTexture _renderTex;

	public float offsetY;

	public Camera copyCamOverride;
	public Camera _copyCam;
	public Camera CopyCam => _copyCam ? _copyCam : _copyCam = Camera.main;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		_cam = GetComponent<Camera>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (_renderTex.height != Screen.height || _renderTex.width != Screen.width)
		{
			// The texture is released before resizing, because a render texture that has already
			// been created cannot change size.
			_renderTex.Release();
			_renderTex.width = Screen.width;
			_renderTex.height = Screen.height;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Paint()
	{
		if (CopyCam == null)
		{
			_cam.targetTexture = null;
			return;
		}

		_cam.targetTexture = _renderTex;
		_cam.orthographic = CopyCam.orthographic;
		_cam.orthographicSize = CopyCam.orthographicSize;

		Vector3 camPosition = new Vector3(CopyCam.transform.position.x, transform.position.y, CopyCam.transform.position.z);

		camPosition += -transform.forward * 25 + Vector3.down * offsetY;

		_cam.transform.position = camPosition;

		_cam.transform.rotation = Quaternion.LookRotation(CopyCam.transform.forward, transform.up);

		// The view matrix maps the world into this object's local space, flips local X, maps back
		// to world space, and then applies the copied camera's view. The result reflects the scene
		// across the object's local YZ plane.
		Matrix4x4 worldToCamMatrix = transform.localToWorldMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1)) * transform.worldToLocalMatrix * CopyCam.worldToCameraMatrix;

		_cam.worldToCameraMatrix = worldToCamMatrix;
	}
}
