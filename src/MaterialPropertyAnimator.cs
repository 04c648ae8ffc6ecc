/*
 * Pushes animatable float and color values onto a set of renderers through one shared
 * MaterialPropertyBlock, so the materials themselves are not changed. Each Property remembers the
 * value it last applied. Update runs in edit mode too, and rebuilds and reapplies the block only
 * when some property differs from that value, or, with overrideForKeyAnimation set, from the
 * animator-driven override fields, which are then copied into the properties before the block is built.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[ExecuteInEditMode]
public class MaterialPropertyAnimator : MonoBehaviour
{
    [Serializable]
    public class Property
    {
        public enum Type
        {
            Float,
            Color
        }

        public Type propertyType;
        public string propertyID;
        /// <summary>
        /// Minus one means the shader ID has not been looked up yet. Once cached, the ID is not
        /// refreshed if propertyID changes later.
        /// </summary>
        public int _internalID = -1;
        public int PropertyID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_internalID == -1)
                {
                    _internalID = Shader.PropertyToID(propertyID);
                }
                return _internalID;
            }
        }
        public float floatValue = 0;
        public float _floatValueLast = 0;
        public Color colorValue = Color.black;
        public Color _colorValueLast = Color.black;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetDirty()
        {
            switch (propertyType)
            {
                case Type.Float:
                    // Dirty means the editable value differs from the value last written to the
                    // block.
                    return floatValue != _floatValueLast;
                case Type.Color:
                    return colorValue != _colorValueLast;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetFloat()
        {
            // Reading the value records it as applied, which is what clears the dirty state for
            // the next frame.
            _floatValueLast = floatValue;
            return floatValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color GetColor()
        {
            _colorValueLast = colorValue;
            return colorValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsTypeFloat()
        {
            return propertyType == Type.Float;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsTypeColor()
        {
            return propertyType == Type.Color;
        }
    }

    public Renderer[] _renderers;
    public MaterialPropertyBlock _propBlock;

    public MaterialPropertyBlock PropBlock
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (_propBlock == null) { _propBlock = new MaterialPropertyBlock(); }
            return _propBlock;
        }
    }


    public Property[] properties;
    public bool _dirty;

    public bool overrideForKeyAnimation = false;
    public float _floatParamaterAnimatorOverride;
    [ColorUsage(true, true)]
    public Color _colorParamaterAnimatorOverride;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        _dirty = false;

        // Don't need to worry about this object, nothing is using it
        if (_renderers == null || (_renderers.Length == 1 && _renderers[0] == null)) { return; }

        // Just for sanity ...
        if (properties == null) { return; }

        foreach (Property property in properties)
        {
            // One dirty property is enough to rebuild the block with every property, because Clear
            // below wipes the block first.
            if (property.GetDirty()) { _dirty = true; }
            if (overrideForKeyAnimation && (property.GetIsTypeFloat() ? property.floatValue != _floatParamaterAnimatorOverride : property.colorValue != _colorParamaterAnimatorOverride)) { _dirty = true; }
        }

        // Nothing dirty Boss
        if (!_dirty) { return; }

        // When driven by key animation, copy the animator override values into every property
        if (overrideForKeyAnimation)
        {
            for (int i = 0; i < properties.Length; ++i)
            {
                Property p = properties[i];
                switch (p.propertyType)
                {
                    case Property.Type.Float:
                        properties[i].floatValue = _floatParamaterAnimatorOverride;
                        properties[i]._floatValueLast = _floatParamaterAnimatorOverride;
                        break;
                    case Property.Type.Color:
                        // The override color's channels are scaled by its alpha: (1,0.5,0)
                        // with alpha 0.5 becomes (0.5,0.25,0), with the alpha kept.
                        Color col = _colorParamaterAnimatorOverride.Saturation(_colorParamaterAnimatorOverride.a);
                        properties[i].colorValue = col;
                        properties[i]._colorValueLast = col;
                        break;
                }
            }
        }

        PropBlock.Clear();
        foreach (Property p in properties)
        {

            switch (p.propertyType)
            {
                case Property.Type.Float:
                    PropBlock.SetFloat(p.PropertyID, p.GetFloat());
                    break;
                case Property.Type.Color:
                    PropBlock.SetColor(p.PropertyID, p.GetColor());
                    break;
            }
        }

        // Every renderer receives the same block, so all of them show identical values.
        for (var i = 0; i < _renderers.Length; ++i)
        {
            _renderers[i].SetPropertyBlock(PropBlock);
        }
    }
}
