/*
 * Holds the renderer of a portrait's sprite-sheet effect, whose material properties the
 * relationship screen reads and sets.
 */
using UnityEngine;

public class TorvaBexExEffect : MonoBehaviour
{
	public Renderer torvabexEffect;
}
