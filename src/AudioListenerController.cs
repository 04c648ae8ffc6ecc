using UnityEngine;
using System.Runtime.CompilerServices;

public class AudioListenerController : MonoBehaviour
{
	public AudioListener _listener;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}
}
