// Stand-in for TextMesh Pro (namespace TMPro): texts, dropdown and input field keep their state; text size is
// estimated from the characters (no font is rendered).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Texts store null as empty; the dropdown clamps its index and shows the chosen option in its
    /// caption, and the input field mirrors its text into its text component.
    /// </summary>
    public class TMP_TextInfo { public int lineCount; public int characterCount; }

    public class TMP_Text : Graphic
    {
        [SerializeField] string m_text = "";
        public float fontSize = 36f;
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();
        string[] Lines => m_text.Split('\n');
        /// <summary>
        /// Counts only newline-separated lines; TextMesh Pro also counts lines made by word wrap.
        /// </summary>
        public void ForceMeshUpdate() { textInfo.lineCount = Lines.Length; textInfo.characterCount = m_text.Length; }
        // Width and height as a plain font would give: half the font size a character, 1.2 font sizes a line.
        public Vector2 GetPreferredValues()
        {
            int longest = 0;
            foreach (var l in Lines) longest = Math.Max(longest, l.Length);
            return new Vector2(longest * fontSize * 0.5f, Lines.Length * fontSize * 1.2f);
        }
        public Vector2 GetRenderedValues() => GetPreferredValues();
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public TMP_Text captionText;
        [SerializeField] int m_Value;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value
        {
            get => m_Value;
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == m_Value) return; SetValueWithoutNotify(v); onValueChanged.Invoke(v); }
        }
        public void SetValueWithoutNotify(int v) { m_Value = v; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null && m_Value < options.Count) captionText.text = options[m_Value].text; }
    }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public TMP_Text textComponent;
        public SubmitEvent onValueChanged { get; set; } = new SubmitEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text { get => m_Text; set { m_Text = value ?? ""; if (textComponent != null) textComponent.text = m_Text; onValueChanged.Invoke(m_Text); } }
    }
}
