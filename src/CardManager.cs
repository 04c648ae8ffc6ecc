using System.Runtime.CompilerServices;
using UnityEngine;

public class CardManager : MonoBehaviour {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}
}
