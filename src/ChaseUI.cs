/*
 * Each late frame, stretches an indicator by the chaser's distance from the world origin, growing
 * its y scale as that distance falls from 30 to 15.
 */
using UnityEngine;

public class ChaseUI : MonoBehaviour
{

	public EnemyChaser chaseTarget;

	public Transform chaseUI;
	public Renderer chaseUIRenderer;
	public Renderer waitUIRenderer;
	public Material _waitUIMat;

	public Vector2 chaseUIScaleBounds = new Vector2(0f, 2.9f);

	public Vector2 chaseUIScaleBoundsDistance = new Vector2(30f, 15f);
	public Vector3 _chaseUIStartScale;

	public void Start()
	{
		_chaseUIStartScale = chaseUI.localScale;
	}
	public void LateUpdate()
	{

		UpdateChaseUI();
	}


	public void UpdateChaseUI()
	{
		
		if (chaseTarget!=null)
		{
			// Example: at 22.5 units the clamp gives 0.5, so closeness is 0.5 and the y scale
			// grows by 1.95.
			float closenessScale = 1f - Mathf.Clamp01((chaseTarget.transform.position.magnitude - chaseUIScaleBoundsDistance.y) / (chaseUIScaleBoundsDistance.x - chaseUIScaleBoundsDistance.y));

			float scale = _chaseUIStartScale.x + Mathf.Lerp(0, 3.9f, closenessScale);
			float waitScale =Mathf.Lerp(0, 4.2f, closenessScale);
			chaseUI.localPosition =  -chaseUI.forward * (waitScale * 0.5f + 0f);
			chaseUI.localScale =new Vector3(_chaseUIStartScale.x,  scale , _chaseUIStartScale.z);
		}
	}
}
