/*
 * On submit, paints the image in the button's pressed color and starts a timer coroutine for the
 * button's fade duration. Deselecting resets the image to white. The component removes itself at
 * Start if either reference is missing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class UIPressedColorHandler : MonoBehaviour, ISubmitHandler, IEventSystemHandler, IDeselectHandler
{
	[SerializeField]
	private Button _buttonReference;

	[SerializeField]
	private Image _imageReference;

	public void Start()
	{
		if (!_buttonReference || !_imageReference)
		{
			Object.Destroy(this);
		}
	}

	public void OnSubmit(BaseEventData eventData)
	{
		_imageReference.color = _buttonReference.colors.pressedColor;
		StartCoroutine(OnPressedColorTimer(_buttonReference.colors.fadeDuration));
	}

	public void OnDeselect(BaseEventData eventData)
	{
		_imageReference.color = Color.white;
	}
}
