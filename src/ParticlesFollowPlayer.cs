/*
 * A component whose Update is empty, so adding it has no effect.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ParticlesFollowPlayer : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}
}
