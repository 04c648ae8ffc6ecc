// Stand-in for UnityEngine.Rendering (engine, SRP core): Volume, VolumeProfile, VolumeComponent, RenderPipelineAsset and GraphicsSettings; no rendering, values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings
    {
        public static RenderPipelineAsset renderPipelineAsset { get; set; }
        public static RenderPipelineAsset defaultRenderPipeline { get => renderPipelineAsset; set => renderPipelineAsset = value; }
        public static RenderPipelineAsset currentRenderPipeline => QualitySettings.renderPipeline != null ? QualitySettings.renderPipeline : renderPipelineAsset;
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components)
            {
                if (c is T t) { component = t; return true; }
            }
            component = null;
            return false;
        }

        public bool Has<T>() where T : VolumeComponent => TryGet<T>(out _);

        /// <summary>
        /// The overrides flag is ignored. In SRP core it marks every parameter of the new component
        /// as overridden.
        /// </summary>
        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            if (Has<T>()) throw new InvalidOperationException("Component already exists in the volume");
            var c = ScriptableObject.CreateInstance<T>();
            components.Add(c);
            return c;
        }

        public void Remove<T>() where T : VolumeComponent => components.RemoveAll(c => c is T);
    }

    public class Volume : Behaviour
    {
        private VolumeProfile m_Profile;

        public bool isGlobal = true;
        public float weight = 1f;
        public float priority;
        public float blendDistance;
        public VolumeProfile sharedProfile;

        /// <summary>A copy of the shared profile made for this volume on first access.</summary>
        public VolumeProfile profile
        {
            get
            {
                if (m_Profile == null)
                {
                    m_Profile = ScriptableObject.CreateInstance<VolumeProfile>();
                    // The shared component objects are added as they are, so editing them here
                    // also edits the shared profile. SRP core clones each one.
                    if (sharedProfile != null) m_Profile.components.AddRange(sharedProfile.components);
                }
                return m_Profile;
            }
            set => m_Profile = value;
        }

        public bool HasInstantiatedProfile() => m_Profile != null;
    }
}
