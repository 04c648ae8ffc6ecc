using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class MenuScreenOptionsRebind : MenuScreen
{
    public UI.ControlMapper ControlMapper;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnSetVisible(bool animate) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnSetInvisible(bool animate) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnScreenClosed() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyChanges() {}
}
