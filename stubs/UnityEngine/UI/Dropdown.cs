// Stand-in for UnityEngine.UI.Dropdown (engine UI): options, the chosen value with onValueChanged and the caption; the list is not drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Show/Hide only set IsExpanded; choosing an option is setting value.</summary>
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }

            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class OptionDataList
        {
            public List<OptionData> options { get; set; } = new List<OptionData>();
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private DropdownEvent m_OnValueChanged = new DropdownEvent();
        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;

        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public float alphaFadeSpeed { get; set; } = 0.15f;
        public bool IsExpanded { get; private set; }
        public DropdownEvent onValueChanged { get => UnityEventBase.Own(ref m_OnValueChanged, this); set => m_OnValueChanged = value; }

        public List<OptionData> options
        {
            get => m_Options;
            set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); }
        }

        public int value { get => m_Value; set => Set(value); }
        public void SetValueWithoutNotify(int input) => Set(input, false);

        private void Set(int input, bool sendCallback = true)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        /// <summary>Writes the chosen option into the caption text and image.</summary>
        public void RefreshShownValue()
        {
            OptionData data = m_Options.Count > 0 && m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : new OptionData();
            if (captionText != null) captionText.text = data.text ?? "";
            if (captionImage != null)
            {
                captionImage.sprite = data.image;
                captionImage.enabled = data.image != null;
            }
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (var s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> options) { foreach (var s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// In this stub, Show and Hide only set IsExpanded. Unity's Dropdown Show also builds the
        /// option list from template, along with its items and a blocker, and Hide fades that list
        /// out and destroys it.
        /// </summary>
        public void Show() { if (IsActive() && IsInteractable()) IsExpanded = true; }
        public void Hide() => IsExpanded = false;

        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();

        protected override void OnDisable()
        {
            Hide();
            base.OnDisable();
        }
    }
}
