using System.Runtime.CompilerServices;
using UnityEngine;

public class CardManager : MonoBehaviour {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Sets up the card library and decks for the scene
		if (CardDatabase.Instance != null)
			CardDatabase.Instance.Initialize();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}
}
