/*
 * Fades a full-screen renderer's opacity between 0 and 1 in a tinted color over a set time. Setup
 * runs lazily on first use and gives the renderer its own material copy; FadeScreen runs one
 * coroutine at a time, replacing any fade already running, and calls onComplete when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenFader : MonoBehaviour
{
     public enum FadeType {
        FadeIn,
        FadeOut
    }


    public Renderer _r;
    public Material _m;
    public const string MAT_PROPERTY_OPACITY = "_Opacity";
    public const string MAT_PROPERTY_COLOR = "_Color";
    public int _matIDOpacity;
    public int _matIDColor;

    public const float RENDERER_HIDE_THRESHOLD = 0.01f;

    public bool _setup;

    public Coroutine _fadeRoutine;


    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public void Setup () {
        _r = GetComponentInChildren<Renderer>();
        if (!_r) {Log.LogError (this, "Renderer not found!");}
        // Copying the material and assigning it as the shared material keeps opacity and color
        // changes off the original asset.
        _m = new Material (_r.material);
        Debug.Log (_m, _m as Object);
        _r.sharedMaterial = _m;

        _matIDOpacity = Shader.PropertyToID (MAT_PROPERTY_OPACITY);
        _matIDColor = Shader.PropertyToID (MAT_PROPERTY_COLOR);

        _setup = true;
    }


    public void SetOpacity (float newOpacity) 
    {
        if (!_setup) {Setup ();}

        // At or below 0.01 the renderer is switched off rather than drawn nearly transparent.
        if (newOpacity <= RENDERER_HIDE_THRESHOLD) {
            _r.enabled = false;
        }else{
            _r.enabled = true;
        }

        _m.SetFloat (_matIDOpacity, newOpacity);
    }

    public void ForceSetOpacity (float newOpacity) 
    {
        SetOpacity (newOpacity);
    }

    public void SetColor (Color newColor) 
    {
        if (!_setup) {Setup ();}
        _m.SetColor (_matIDColor, newColor);    
    }

    public void FadeScreen (FadeType ft, Color c, float time, TorvaBexEasing.EaseType easeType = TorvaBexEasing.EaseType.Linear, System.Action onComplete = null) 
    {
        if (!_setup) {Setup ();}

        // Stopping the previous routine keeps two fades from writing opacity at once; the stopped
        // one never calls its onComplete.
        if (_fadeRoutine != null) {StopCoroutine (_fadeRoutine);}

        _fadeRoutine = StartCoroutine (FadeScreenRoutine (ft, c, time, easeType, onComplete));
    }

    public IEnumerator FadeScreenRoutine (FadeType ft, Color c, float time, TorvaBexEasing.EaseType easeType = TorvaBexEasing.EaseType.Linear, System.Action onComplete = null) 
    {
        SetColor (c);

        float startValue = 0;
        float endValue = 1;


        switch (ft) {
            // FadeIn goes from 0 to 1 opacity, covering the screen; FadeOut goes from 1 to 0.
            case FadeType.FadeIn: 
                ForceSetOpacity (0);
                break;
            case FadeType.FadeOut: 
                ForceSetOpacity (1);
                startValue = 1;
                endValue = 0;
                break;
        }

        var t = 0f;

        while (t < 1) 
        {
            SetOpacity (Mathf.Lerp (startValue, endValue, TorvaBexEasing.Ease (t, easeType)));
            yield return null;
            // With a time of 0.5, t grows by twice the frame time, so the fade takes about 30
            // frames at 60 per second; a time of 0 makes the step infinite and the loop ends after
            // one frame.
            t += Time.deltaTime * (1f/time);
        }

        // Sets the exact end value, since the last step inside the loop stops short of it.
        SetOpacity (endValue);

        onComplete?.Invoke ();
    }

    public void CancelFade () 
    {
        // Leaves the opacity wherever the fade stopped and does not call onComplete.
        if (_fadeRoutine == null) {return;}
        StopCoroutine (_fadeRoutine);
    }


}
