// Stand-in for Febucci.UI (Text Animator 1.x): TextAnimator sets the text on its TextMesh Pro component; the players reveal it as a typewriter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Febucci.UI
{
    /// <summary>
    /// Sets text on the TMP_Text of its GameObject (a TextMeshProUGUI is added if there is none). Its own tags are removed
    /// from the text: events &lt;?message&gt;, actions &lt;waitfor=s&gt; &lt;waitinput&gt; &lt;speed=x&gt;, effect tags such as
    /// &lt;wave&gt; and appearance tags such as {fade}; TextMesh Pro tags stay. Events are raised through onEvent when a
    /// typewriter reaches them.
    /// </summary>
    public class TextAnimator : MonoBehaviour
    {
        internal struct Tag
        {
            public int index;
            public string name;
            public string value;
        }

        private static readonly HashSet<string> s_EffectTags = new HashSet<string>
        {
            "wiggle", "wave", "rot", "swing", "shake", "incr", "bounce", "rainb", "fade", "dangle", "pend", "size", "slide",
            "offset", "vertexp", "horiexp", "diagexp"
        };
        private static readonly HashSet<string> s_Actions = new HashSet<string> { "waitfor", "waitinput", "speed" };

        private TMP_Text m_Tmp;
        internal readonly List<Tag> m_Tags = new List<Tag>();
        internal int m_Version;

        public event Action<string> onEvent;

        public TMP_Text tmproText
        {
            get
            {
                if (m_Tmp == null)
                {
                    m_Tmp = GetComponent<TMP_Text>();
                    if (m_Tmp == null) m_Tmp = gameObject.AddComponent<TextMeshProUGUI>();
                }
                return m_Tmp;
            }
        }

        public string text => tmproText.text;
        internal string ParsedText => tmproText.GetParsedText();
        public bool allLettersShown => tmproText.maxVisibleCharacters >= ParsedText.Length;

        /// <summary>Sets the text, all of it visible.</summary>
        public void ShowText(string text) => SetText(text, false);

        /// <summary>Sets the text; hideText leaves every letter hidden for a typewriter to reveal.</summary>
        public void SetText(string text, bool hideText)
        {
            m_Version++;
            m_Tags.Clear();
            tmproText.text = Parse(text ?? "");
            tmproText.maxVisibleCharacters = hideText ? 0 : 99999;
        }

        public void SetVisibilityEntireText(bool isVisible) => tmproText.maxVisibleCharacters = isVisible ? 99999 : 0;

        internal void TriggerEvent(string message) => onEvent?.Invoke(message);

        private string Parse(string source)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < source.Length; i++)
            {
                char c = source[i];
                int close = c == '<' ? source.IndexOf('>', i) : c == '{' ? source.IndexOf('}', i) : -1;
                if (close > i)
                {
                    string inner = source.Substring(i + 1, close - i - 1);
                    string name = inner.TrimStart('/');
                    int eq = name.IndexOf('=');
                    string key = (eq >= 0 ? name.Substring(0, eq) : name).Trim().ToLowerInvariant();
                    int index = TMP_Text.StripTags(sb.ToString()).Length;
                    if (c == '<' && inner.StartsWith("?"))
                    {
                        m_Tags.Add(new Tag { index = index, name = "?", value = inner.Substring(1) });
                        i = close;
                        continue;
                    }
                    if (c == '<' && s_Actions.Contains(key) && !inner.StartsWith("/"))
                    {
                        m_Tags.Add(new Tag { index = index, name = key, value = eq >= 0 ? name.Substring(eq + 1) : "" });
                        i = close;
                        continue;
                    }
                    // Effect and appearance tags are only cut from the text, so no letter moves,
                    // bounces or fades. Text Animator animates the letters these tags enclose.
                    if (s_EffectTags.Contains(key) || (c == '{' && key.Length > 0 && IsLetters(key)))
                    {
                        i = close;
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static bool IsLetters(string s)
        {
            foreach (char ch in s) if (!char.IsLetter(ch)) return false;
            return true;
        }
    }

    /// <summary>
    /// Base of the typewriters. ShowText sets the text hidden and reveals it one character at a time, waiting
    /// GetWaitAppearanceTimeOf(c) seconds (unscaled time) after each, raising onTypewriterStart, onCharacterVisible
    /// (not for white space), the text's events, and onTextShowed at the end. SkipTypewriter shows everything at once.
    /// Lifecycle messages are not declared here, so a subclass may declare its own Awake/Start/Update.
    /// </summary>
    public abstract class TAnimPlayerBase : MonoBehaviour
    {
        public enum StartTypewriterMode { FromScriptOnly = 0, OnEnable = 1, OnShowText = 2, AutomaticallyFromAllEvents = 3 }

        [Serializable]
        public class CharacterEvent : UnityEvent<char> { }

        private UnityEvent m_OnTextShowed = new UnityEvent();
        private UnityEvent m_OnTypewriterStart = new UnityEvent();
        /// <summary>
        /// Nothing in this stub raises this event, since the stub has no disappearing typewriter.
        /// In Text Animator it fires once the text has finished disappearing.
        /// </summary>
        private UnityEvent m_OnTextDisappeared = new UnityEvent();
        private CharacterEvent m_OnCharacterVisible = new CharacterEvent();
        private TextAnimator m_TextAnimator;
        private Coroutine m_Routine;
        private int m_Shown, m_TagCursor, m_Version;
        private float m_Speed = 1f, m_ActionSpeed = 1f;

        public bool useTypeWriter = true;
        public StartTypewriterMode startTypewriterMode = StartTypewriterMode.AutomaticallyFromAllEvents;
        public bool canSkipTypewriter = true;
        public bool triggerEventsOnSkip;

        public UnityEvent onTextShowed { get => UnityEventBase.Own(ref m_OnTextShowed, this); set => m_OnTextShowed = value; }
        public UnityEvent onTypewriterStart { get => UnityEventBase.Own(ref m_OnTypewriterStart, this); set => m_OnTypewriterStart = value; }
        public UnityEvent onTextDisappeared { get => UnityEventBase.Own(ref m_OnTextDisappeared, this); set => m_OnTextDisappeared = value; }
        public CharacterEvent onCharacterVisible { get => UnityEventBase.Own(ref m_OnCharacterVisible, this); set => m_OnCharacterVisible = value; }

        /// <summary>The TextAnimator on this GameObject (added if missing).</summary>
        public TextAnimator textAnimator
        {
            get
            {
                if (m_TextAnimator == null)
                {
                    m_TextAnimator = GetComponent<TextAnimator>();
                    if (m_TextAnimator == null) m_TextAnimator = gameObject.AddComponent<TextAnimator>();
                }
                return m_TextAnimator;
            }
        }

        public bool isShowingText { get; private set; }

        protected abstract float GetWaitAppearanceTimeOf(char character);
        protected abstract IEnumerator WaitInput();
        protected virtual float GetWaitDisappearanceTimeOf(char character) => GetWaitAppearanceTimeOf(character);

        public void SetTypewriterSpeed(float value) => m_Speed = Mathf.Max(0.001f, value);

        public virtual void ShowText(string text)
        {
            StopRoutine();
            textAnimator.SetText(text, useTypeWriter);
            m_Version = textAnimator.m_Version;
            m_Shown = m_TagCursor = 0;
            m_ActionSpeed = 1f;
            if (!useTypeWriter)
            {
                onTextShowed.Invoke();
                return;
            }
            // OnEnable mode never starts the typewriter here, because the stub declares no
            // OnEnable. In Text Animator, OnEnable and AutomaticallyFromAllEvents also start the
            // typewriter when the object is enabled.
            if (startTypewriterMode == StartTypewriterMode.OnShowText || startTypewriterMode == StartTypewriterMode.AutomaticallyFromAllEvents)
                StartShowingText();
        }

        /// <summary>Starts or resumes the typewriter.</summary>
        public virtual void StartShowingText()
        {
            if (isShowingText) return;
            if (!isActiveAndEnabled)
            {
                SkipTypewriter();
                return;
            }
            isShowingText = true;
            m_Routine = StartCoroutine(Typing());
        }

        /// <summary>Pauses the typewriter.</summary>
        public virtual void StopShowingText() => StopRoutine();

        public virtual void SkipTypewriter()
        {
            StopRoutine();
            if (textAnimator.m_Version != m_Version) return;
            var tags = textAnimator.m_Tags;
            for (; m_TagCursor < tags.Count; m_TagCursor++)
            {
                if (triggerEventsOnSkip) ApplyTag(tags[m_TagCursor]);
            }
            m_Shown = textAnimator.ParsedText.Length;
            textAnimator.tmproText.maxVisibleCharacters = 99999;
            onTextShowed.Invoke();
        }

        private void StopRoutine()
        {
            if (m_Routine != null) StopCoroutine(m_Routine);
            m_Routine = null;
            isShowingText = false;
        }

        private void ApplyTag(TextAnimator.Tag tag)
        {
            if (tag.name == "?") textAnimator.TriggerEvent(tag.value);
            else if (tag.name == "speed") m_ActionSpeed = Mathf.Max(0.001f, ParseFloat(tag.value, 1f));
        }

        private static float ParseFloat(string s, float fallback) =>
            float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : fallback;

        private IEnumerator Typing()
        {
            var animator = textAnimator;
            var tags = animator.m_Tags;
            int version = m_Version;
            string parsed = animator.ParsedText;
            if (m_Shown == 0) onTypewriterStart.Invoke();
            float budget = 0f;
            while (true)
            {
                while (m_TagCursor < tags.Count && tags[m_TagCursor].index <= m_Shown)
                {
                    var tag = tags[m_TagCursor++];
                    if (tag.name == "waitinput") yield return WaitInput();
                    else if (tag.name == "waitfor")
                    {
                        for (float t = ParseFloat(tag.value, 1f); t > 0f; t -= Time.unscaledDeltaTime) yield return null;
                    }
                    else ApplyTag(tag);
                    if (animator.m_Version != version) yield break;
                }
                if (m_Shown >= parsed.Length) break;
                char c = parsed[m_Shown];
                m_Shown++;
                animator.tmproText.maxVisibleCharacters = m_Shown;
                if (!char.IsWhiteSpace(c)) onCharacterVisible.Invoke(c);
                // No wait follows the last character, whatever waitForLastCharacter holds. In Text
                // Animator that field decides whether the typewriter waits after the last
                // character.
                if (m_Shown >= parsed.Length) continue;
                budget -= GetWaitAppearanceTimeOf(c) / (m_Speed * m_ActionSpeed);
                while (budget < 0f)
                {
                    yield return null;
                    if (animator.m_Version != version) yield break;
                    budget += Time.unscaledDeltaTime;
                }
            }
            animator.tmproText.maxVisibleCharacters = 99999;
            m_Routine = null;
            isShowingText = false;
            onTextShowed.Invoke();
        }
    }

    /// <summary>The default typewriter: a short wait after letters, a longer one after punctuation and new lines.</summary>
    public class TextAnimatorPlayer : TAnimPlayerBase
    {
        public float waitForNormalChars = 0.03f;
        public float waitLong = 0.6f;
        public float waitMiddle = 0.2f;
        public bool avoidMultiplePunctuactionWait;
        public bool waitForNewLines = true;
        public bool waitForLastCharacter = true;
        public bool useTypewriterWaitForDisappearances = true;

        /// <summary>
        /// avoidMultiplePunctuactionWait is not read, so each of several punctuation marks in a row
        /// waits in full. In Text Animator that setting shortens the wait after a mark that follows
        /// another mark to the normal wait.
        /// </summary>
        protected override float GetWaitAppearanceTimeOf(char character)
        {
            switch (character)
            {
                case '.': case '!': case '?': return waitLong;
                case ',': case ';': case ':': case ')': case '-': return waitMiddle;
                case '\n': return waitForNewLines ? waitLong : waitForNormalChars;
                default: return waitForNormalChars;
            }
        }

        /// <summary>
        /// Ends at once, so a &lt;waitinput&gt; action does not hold the typewriter here. Text
        /// Animator's player waits for the player's input before going on.
        /// </summary>
        protected override IEnumerator WaitInput()
        {
            yield break;
        }
    }
}
