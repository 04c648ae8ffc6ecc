/*
 * A marker component with no behaviour; Start just returns.
 */
using UnityEngine;

public class EnemyCriticalArea : MonoBehaviour
{
	public void Start() {
		return;
	}
}
