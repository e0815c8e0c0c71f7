/*
 * Wraps a RichTextBox and colors every case-sensitive occurrence of each string in HighlightTexts,
 * then every match of each pattern in HighlightRegexs, in AutoHighlightColor. Each highlighting
 * pass first strips all formatting by rebuilding the inner box from its plain text, then applies
 * the colors. The caret and selection are saved beforehand and restored afterwards through
 * CursorPositionInformation snapshots. A text change in the inner box re-raises TextChanged on
 * this control, reruns the highlighting and raises PropertyChanged for Text, and a key press
 * raises KeyPress and the same PropertyChanged. m_DisableHighlightUpdate is the shared flag that
 * stops the inner box's TextChanged from re-entering the highlighting while formatting is cleared.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Garvavia.GUI
{
    public class HighlightTextBox : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot of the inner box's selection start, length and color. It is taken before
        /// highlighting moves the selection and written back afterwards, so the user's caret and
        /// selection stay where they were.
        /// </summary>
        private class CursorPositionInformation
        {
            public int SelectionStart;
            public int SelectionLength;
            public Color SelectionColor;

            public CursorPositionInformation()
            {
            }
        }

        private StringCollection m_HighlightTexts = new StringCollection();

        private StringCollection m_HighlightRegexs = new StringCollection();

        private Color m_AutoHighlightColor = Color.Blue;

        /// <summary>
        /// True only while ClearRTFKeepText rewrites the inner text; UpdateHighlightText and the
        /// TextChanged handler both return at once while it is set.
        /// </summary>
        private bool m_DisableHighlightUpdate;

        private IContainer components;

        private RichTextBox m_InnerRichTextBox;

        /// <summary>
        /// Always raised with the property name Text, after each handled text change and each key
        /// press in the inner box.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        private CursorPositionInformation GetCurrentCursorInformation()
        {
            return new CursorPositionInformation
            {
                SelectionColor = m_InnerRichTextBox.SelectionColor,
                SelectionStart = m_InnerRichTextBox.SelectionStart,
                SelectionLength = m_InnerRichTextBox.SelectionLength
            };
        }

        private void SetCurrentCursorInformation(CursorPositionInformation cursorInfo)
        {
            // Start and length are set before the color so the saved color lands on the restored
            // selection, or becomes the typing color when the length is zero.
            m_InnerRichTextBox.SelectionStart = cursorInfo.SelectionStart;
            m_InnerRichTextBox.SelectionLength = cursorInfo.SelectionLength;
            m_InnerRichTextBox.SelectionColor = cursorInfo.SelectionColor;
        }

        /// <summary>
        /// Gets/sets the color to highlight in
        /// </summary>
        [DefaultValue(typeof(Color), "Color.Blue"), Category("Garvavia Elements")]
        public Color AutoHighlightColor
        {
            get
            {
                return m_AutoHighlightColor;
            }
            // Changing the color reruns the highlighting at once, which the setters of
            // HighlightTexts and HighlightRegexs do not do.
            set
            {
                m_AutoHighlightColor = value;
                UpdateHighlightText();
            }
        }

        /// <summary>
        /// Gets/sets the words to highlight
        /// </summary>
        /// <remarks>You should call UpdateHighlightText again after</remarks>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StringCollection HighlightTexts
        {
            get
            {
                return m_HighlightTexts;
            }
            set
            {
                m_HighlightTexts = value;
            }
        }

        /// <summary>
        /// Gets/sets the regexes used to find strings to highlight
        /// </summary>
        /// <remarks>You need to call UpdateHighlightText afterwards to update the highlighting</remarks>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StringCollection HighlightRegexs
        {
            get
            {
                return m_HighlightRegexs;
            }
            set
            {
                m_HighlightRegexs = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the textbox is multiline
        /// </summary>
        [DefaultValue(true)]
        public bool Multiline
        {
            get
            {
                return m_InnerRichTextBox.Multiline;
            }
            set
            {
                m_InnerRichTextBox.Multiline = value;
            }
        }

        public int SelectionStart => m_InnerRichTextBox.SelectionStart;

        public int SelectionLength => m_InnerRichTextBox.SelectionLength;

        public HighlightTextBox()
        {
            InitializeComponent();
        }

        [Bindable(true)]
        public override string Text
        {
            get
            {
                return m_InnerRichTextBox.Text;
            }
            set
            {
                // Assigns only when the value differs, so setting the current text leaves the
                // inner box, its events and the highlighting untouched.
                if (m_InnerRichTextBox.Text != value)
                {
                    m_InnerRichTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Updates the text that is highlighted
        /// </summary>
        /// <remarks>You should call this if one of the Highlight* properties is set, or the text is changed</remarks>
        public void UpdateHighlightText()
        {
            // Returns early while ClearRTFKeepText is resetting the text.
            if (m_DisableHighlightUpdate)
            {
                return;
            }
            // Data-source updates from this control's bindings are off while colors are reapplied
            // and are switched back to OnPropertyChanged at the end. An invalid pattern makes
            // Regex.Matches throw ArgumentException out of this method before that last line runs.
            DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.Never;
            ClearRTFKeepText();
            // Literal strings are colored before the patterns; both use the same color, so
            // overlapping spans end up the same either way.
            foreach (string highlightText in m_HighlightTexts)
            {
                HighlightText(highlightText);
            }
            foreach (string highlightRegex in m_HighlightRegexs)
            {
                // Matches are found in the plain Text, and their Index and Length are used
                // directly as selection positions in the inner box.
                MatchCollection matchC = Regex.Matches(m_InnerRichTextBox.Text, highlightRegex);
                for (int i = 0; i < matchC.Count; i++)
                {
                    HighlightText(matchC[i].Index, matchC[i].Length);
                }
            }

            DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
        }

        /// <summary>
        /// Assigning an empty Rtf and then the saved plain text drops every color run while keeping
        /// the characters. The flag keeps those two assignments from running the TextChanged
        /// handler's rehighlight, and the snapshot puts the selection back afterwards.
        /// </summary>
        private void ClearRTFKeepText()
        {
            CursorPositionInformation origCursorInformation = GetCurrentCursorInformation();
            string text = m_InnerRichTextBox.Text;
            m_DisableHighlightUpdate = true;
            m_InnerRichTextBox.Rtf = string.Empty;
            m_InnerRichTextBox.Text = text;
            m_DisableHighlightUpdate = false;
            SetCurrentCursorInformation(origCursorInformation);
        }

        /// <summary>
        /// Colors one span found by a regex match, then restores the user's selection and its
        /// color.
        /// </summary>
        private void HighlightText(int position, int length)
        {
            CursorPositionInformation cursorInformation = GetCurrentCursorInformation();
            m_InnerRichTextBox.SelectionStart = position;
            m_InnerRichTextBox.SelectionLength = length;
            m_InnerRichTextBox.SelectionColor = m_AutoHighlightColor;
            SetCurrentCursorInformation(cursorInformation);
        }

        private void HighlightText(string searchText)
        {
            CursorPositionInformation cursorInformation = GetCurrentCursorInformation();
            // Find selects each hit and returns its start, or -1 when nothing more is found;
            // MatchCase makes the search case-sensitive.
            int resultAt = m_InnerRichTextBox.Find(searchText, 0, RichTextBoxFinds.MatchCase);
            while (resultAt != -1)
            {
                // Colors only when the selection Find left is exactly the search text and is not
                // empty.
                if (m_InnerRichTextBox.SelectedText == searchText && m_InnerRichTextBox.SelectedText != "")
                {
                    m_InnerRichTextBox.SelectionStart = resultAt;
                    m_InnerRichTextBox.SelectionLength = searchText.Length;
                    m_InnerRichTextBox.SelectionColor = m_AutoHighlightColor;
                }
                // The next search starts at the larger of resultAt + 1 and resultAt +
                // SelectionLength - 1, so overlapping hits are found too. For "aa" in "aaaa" the
                // searches start at 0, 1, 2 and 3, coloring hits at 0, 1 and 2 before Find returns
                // -1.
                resultAt = m_InnerRichTextBox.Find(searchText, Math.Max(resultAt + 1, resultAt + m_InnerRichTextBox.SelectionLength - 1), RichTextBoxFinds.MatchCase);
            }
            SetCurrentCursorInformation(cursorInformation);
        }

        /// <summary>
        /// Ignored while ClearRTFKeepText rewrites the text. Otherwise it re-raises TextChanged on
        /// this control and writes back the text read before that call, so the inner box keeps it
        /// whatever the subscribers did. It then restores the selection, rehighlights and notifies
        /// bindings through PropertyChanged.
        /// </summary>
        private void m_InnerRichTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_DisableHighlightUpdate)
            {
                return;
            }
            CursorPositionInformation cursorInformation = GetCurrentCursorInformation();
            string newText = ((RichTextBox)sender).Text;
            OnTextChanged(e);
            ((RichTextBox)sender).Text = newText;
            SetCurrentCursorInformation(cursorInformation);
            UpdateHighlightText();
            OnPropertyChanged();
        }

        private void m_InnerRichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            // Raised on every key press, whether or not the text ends up changing.
            OnPropertyChanged();
        }

        private void OnPropertyChanged()
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Text)));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Controls.Clear below takes the inner box out of the controls that base.Dispose
            // disposes, so it is disposed here.
            if (disposing)
            {
                m_InnerRichTextBox.Dispose();
            }
            // Controls.Clear runs whether or not disposing is true.
            Controls.Clear();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_InnerRichTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            //
            // m_InnerRichTextBox
            // 
            this.m_InnerRichTextBox.DetectUrls = false;
            this.m_InnerRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_InnerRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_InnerRichTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.m_InnerRichTextBox.Name = "m_InnerRichTextBox";
            this.m_InnerRichTextBox.Size = new System.Drawing.Size(150, 150);
            this.m_InnerRichTextBox.TabIndex = 0;
            this.m_InnerRichTextBox.Text = "";
            this.m_InnerRichTextBox.TextChanged += new System.EventHandler(this.m_InnerRichTextBox_TextChanged);
            this.m_InnerRichTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_InnerRichTextBox_KeyPress);
            // 
            // HighlightTextBox
            // 
            this.Controls.Add(this.m_InnerRichTextBox);
            this.Name = "HighlightTextBox";
            this.ResumeLayout(false);

        }
    }
}
