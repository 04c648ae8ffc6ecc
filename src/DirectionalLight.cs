/*
 * Runs in edit mode as well as play mode. When an active DirectionalLightOverride of type
 * Directional is found, Start makes the light directional with no shadows and intensity 1.5, and
 * Update pins the rotation to _canonicalRotation every frame. Otherwise, OnValidate asks the
 * override to UpdateLight, and Reset sets up a soft-shadowed point light.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Light))]
public class DirectionalLight : MonoBehaviour
{
    public bool editMode = true;
    public Quaternion _canonicalRotation;

    public Light _light;
    public Light _Light
    {
        get
        {
            if (!_light)
            {
                _light = GetComponent<Light>();
            }

            return _light;
        }
    }

    public DirectionalLightOverride _override;
    /// <summary>
    /// Looks in the parents first, then anywhere in the scene. A failed lookup leaves the field
    /// empty, so the search repeats on every access.
    /// </summary>
    public DirectionalLightOverride Override
    {
        get
        {
            if (!_override)
            {
                _override = GetComponentInParent<DirectionalLightOverride>();

                if (_override == null)
                {
                    _override = FindObjectOfType<DirectionalLightOverride>();
                }
            }

            return _override;
        }
    }

    /// <summary>
    /// Should the save canonical rotation button be active.
    /// </summary>
    public bool IsSaveButtonActive()
    {
        return editMode;
    }

    public bool GetIsOverridden()
    {
        return Override != null && Override.isActiveAndEnabled && Override.p_lightType == DirectionalLightOverride.LightType.Directional;
    }

    public void SaveCanonicalRotation()
    {
        _canonicalRotation = transform.rotation;
    }

    public void SetCanonicalRotation()
    {
        transform.rotation = _canonicalRotation;
    }

    public void Start()
    {
        if (GetIsOverridden())
        {
            _Light.type = LightType.Directional;
            _Light.shadows = LightShadows.None;
            _Light.intensity = 1.5f;

            if (GameManager.Instance != null)
            {
                if (this._Light != null)
                {
                    // GameManager.s_ResetRotation chooses between restoring the saved rotation and
                    // adopting the current one as canonical.
                    if (GameManager.s_ResetRotation)
                    {
                        this.SetCanonicalRotation();
                    }
                    else
                    {
                        _canonicalRotation = transform.rotation;
                    }
                }
            }
        }
    }

    public void Update()
    {
        if (GetIsOverridden())
        {
            // Reapplied every frame, in the editor too, so any manual rotation is undone while the
            // override is active.
            SetCanonicalRotation();
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "DirectionalIcon", true);
    }

    public void OnValidate()
    {
        if (!GetIsOverridden() && Override != null)
        {
            Override.UpdateLight();
        }
    }

    /// <summary>
    /// Gets the Light, or adds one if missing, before applying the point-light defaults with
    /// unlimited range.
    /// </summary>
    public void Reset()
    {
        if(!_light)
        {
            if(!TryGetComponent(out _light))
            {
                _light = gameObject.AddComponent<Light>();
            }
        }


        _Light.type = LightType.Point;
        _Light.shadows = LightShadows.Soft;
        _Light.shadowStrength = 1;
        _Light.intensity = 1;
        _Light.range = float.MaxValue;
        _Light.bounceIntensity = 1;
    }
}
