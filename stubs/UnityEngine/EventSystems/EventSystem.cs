// Stand-in for UnityEngine.EventSystems.EventSystem and BaseInputModule (engine UI): the current selection and the input module tick.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// current is the last enabled EventSystem. SetSelectedGameObject sends OnDeselect to the old selection's
    /// IDeselectHandlers and OnSelect to the new one's ISelectHandlers. Each Update the EventSystem selects
    /// firstSelectedGameObject if nothing is selected yet, then calls Process() on its active input module.
    /// Pointer raycasts find nothing (no drawing): IsPointerOverGameObject is false and RaycastAll returns no hits.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        /// <summary>
        /// Unity keeps EventSystem.current at the front of its list: the first enabled system, or
        /// the one last assigned. This stub takes the back of the list, so the system enabled last
        /// becomes current.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                s_Systems.RemoveAll(s => s == null);
                return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null;
            }
            set
            {
                if (value == null) return;
                s_Systems.Remove(value);
                s_Systems.Add(value);
            }
        }

        private GameObject m_FirstSelected;
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private bool m_FirstSelectDone;
        private readonly List<BaseInputModule> m_Modules = new List<BaseInputModule>();

        public GameObject firstSelectedGameObject { get => m_FirstSelected; set => m_FirstSelected = value; }
        public GameObject currentSelectedGameObject => m_CurrentSelected;
        /// <summary>
        /// Updated on every selection change here. In Unity this property is obsolete and always
        /// returns null.
        /// </summary>
        public GameObject lastSelectedGameObject { get; private set; }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;
        public bool alreadySelecting => m_SelectionGuard;
        public BaseInputModule currentInputModule { get; private set; }
        /// <summary>
        /// Always true here, while Unity's EventSystem follows whether the application has focus.
        /// </summary>
        public bool isFocused => true;

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected) return;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                lastSelectedGameObject = m_CurrentSelected;
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                m_SelectionGuard = false;
            }
        }

        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();

        /// <summary>Collects the enabled input modules on this GameObject.</summary>
        public void UpdateModules()
        {
            m_Modules.Clear();
            foreach (var m in GetComponents<BaseInputModule>()) if (m.IsActive()) m_Modules.Add(m);
            if (currentInputModule != null && !m_Modules.Contains(currentInputModule)) currentInputModule = null;
            if (currentInputModule == null && m_Modules.Count > 0) currentInputModule = m_Modules[0];
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Systems.Remove(this);
            s_Systems.Add(this);
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            base.OnDisable();
        }

        protected virtual void Update()
        {
            if (current != this) return;
            if (!m_FirstSelectDone)
            {
                m_FirstSelectDone = true;
                if (m_CurrentSelected == null && m_FirstSelected != null) SetSelectedGameObject(m_FirstSelected);
            }
            // Unity's EventSystem also calls UpdateModule on each module and picks the first one
            // that passes IsModuleSupported and ShouldActivateModule. It calls DeactivateModule
            // and ActivateModule when that choice changes. This stub calls none of these: it keeps
            // the current module while it is active, else takes the first active one.
            UpdateModules();
            if (currentInputModule != null && currentInputModule.IsActive()) currentInputModule.Process();
        }

        public override string ToString() => "<b>Selected:</b>" + currentSelectedGameObject;
    }

    /// <summary>Base of the input modules: the EventSystem on the same GameObject calls Process() once a frame.</summary>
    public abstract class BaseInputModule : UIBehaviour
    {
        private EventSystem m_EventSystem;
        private AxisEventData m_AxisEventData;
        private BaseEventData m_BaseEventData;

        protected EventSystem eventSystem => m_EventSystem != null ? m_EventSystem : (m_EventSystem = GetComponent<EventSystem>());

        /// <summary>
        /// An empty virtual here. In Unity, BaseInputModule.Process is abstract, so every input
        /// module must override it.
        /// </summary>
        public virtual void Process() { }
        public virtual void ActivateModule() { }
        public virtual void DeactivateModule() { }
        public virtual bool IsModuleSupported() => true;
        public virtual bool ShouldActivateModule() => enabled && gameObject.activeInHierarchy;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (eventSystem != null) eventSystem.UpdateModules();
        }

        protected override void OnDisable()
        {
            if (eventSystem != null) eventSystem.UpdateModules();
            base.OnDisable();
        }

        protected virtual BaseEventData GetBaseEventData()
        {
            m_BaseEventData ??= new BaseEventData(eventSystem);
            m_BaseEventData.Reset();
            return m_BaseEventData;
        }

        protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
        {
            m_AxisEventData ??= new AxisEventData(eventSystem);
            m_AxisEventData.Reset();
            m_AxisEventData.moveVector = new Vector2(x, y);
            m_AxisEventData.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
            return m_AxisEventData;
        }

        protected static MoveDirection DetermineMoveDirection(float x, float y) => DetermineMoveDirection(x, y, 0.6f);

        protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
        {
            if (new Vector2(x, y).sqrMagnitude < deadZone * deadZone) return MoveDirection.None;
            if (Mathf.Abs(x) > Mathf.Abs(y)) return x > 0 ? MoveDirection.Right : MoveDirection.Left;
            return y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }
    }
}
