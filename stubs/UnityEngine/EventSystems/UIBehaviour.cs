// Stand-in for UnityEngine.EventSystems.UIBehaviour (engine UI): the MonoBehaviour base of the UI components, with virtual lifecycle messages.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The lifecycle messages are protected virtuals, so a subclass's override is the one method the engine finds by name.
    /// Start is deliberately not declared here (a game subclass declares its own Start).
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }
}
