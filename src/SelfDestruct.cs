/*
 * Schedules its own game object's destruction selfdestruct_in seconds after the component starts.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class SelfDestruct : MonoBehaviour
{

	public float selfdestruct_in;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		Destroy(this.gameObject, selfdestruct_in);
	}

}
