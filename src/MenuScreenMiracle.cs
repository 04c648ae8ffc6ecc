/*
 * Menu screen whose show and hide handlers are empty overrides, so becoming visible or invisible
 * does no extra work here.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


public class MenuScreenMiracle : MenuScreen
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetVisible(bool animate)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetInvisible(bool animate)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MenuScreenMiracle()
	{
	}
}
