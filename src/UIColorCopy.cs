/*
 * Copies Source's colour onto target in Awake and again every LateUpdate, so target follows
 * changes made earlier in the frame. OnValidate fills any empty field with this object's Text.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class UIColorCopy : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		this.target.color = this.Source.color;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LateUpdate()
	{
		this.target.color = this.Source.color;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValidate()
	{
		if (this.Source == null)
		{
			this.Source = base.GetComponent<Text>();
		}
		if (this.target == null)
		{
			this.target = base.GetComponent<Text>();
		}
	}

	public UnityEngine.UI.Graphic target;

	public UnityEngine.UI.Graphic Source;
}
