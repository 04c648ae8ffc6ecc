/*
 * Switches between the indicatorUIOn and indicatorUIOff children according to whether the ability
 * is active. Start records the holder's starting scale and then applies the card controller's
 * abilityEnabled flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIAbilityIndicator : MonoBehaviour
{
	public GameObject indicatorUIHolder;

	public GameObject indicatorUIOn;

	public GameObject indicatorUIOff;

	public SpringFloat _indicatorScaleSpring = new SpringFloat();

	public Vector3 _indicatorUIHolderStartScale = default(Vector3);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		this._indicatorUIHolderStartScale = this.indicatorUIHolder.transform.localScale;
		this.SetIndicatorUI(WorldManagerComponent.cardController.abilityEnabled, true, 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetIndicatorUI(bool active, bool targetAvailable, float amount)
	{
		// Exactly one of the two children is left active after every call.
		if (active)
		{
			this.indicatorUIOn.SetActive(true);
			this.indicatorUIOff.SetActive(false);
		}
		else
		{
			this.indicatorUIOn.SetActive(false);
			this.indicatorUIOff.SetActive(true);
		}
	}
}
