/*
 * Control-rebinding menu screen: opens the control mapper when it becomes visible and closes it
 * when hidden, ignoring the animate flag, while ApplyChanges passes the mapper's changes on.
 */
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
    public override void OnSetVisible(bool animate)
    {
        ControlMapper.Open();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnSetInvisible(bool animate)
    {
        OnScreenClosed();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnScreenClosed()
    {
        // Closing only when IsOpen holds means hiding the screen twice does not close the mapper
        // twice.
        if (ControlMapper.IsOpen)
            ControlMapper.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyChanges()
    {
        ControlMapper.ApplyChanges();
    }
}
