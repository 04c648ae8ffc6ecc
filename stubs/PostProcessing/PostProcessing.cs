// Stand-in for UnityEngine.Rendering.PostProcessing (Post Processing Stack v2): volume, profile and camera layer components; no effects, values are kept.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessProfile : ScriptableObject { }

    public class PostProcessVolume : Behaviour
    {
        private PostProcessProfile m_Profile;

        public bool isGlobal;
        public float weight = 1f;
        public float priority;
        public float blendDistance;
        public PostProcessProfile sharedProfile;

        /// <summary>The volume's own profile, made on first access.</summary>
        public PostProcessProfile profile
        {
            get => m_Profile != null ? m_Profile : (m_Profile = ScriptableObject.CreateInstance<PostProcessProfile>());
            set => m_Profile = value;
        }
    }

    public class PostProcessLayer : Behaviour { }
}
