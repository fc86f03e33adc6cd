/*
 * Reads a text file into memory when the form loads, cuts it into pieces at the delimiters chosen
 * by the check boxes, and saves the pieces as untranslated segments of a translation file.
 * TextFileName must be set before the form is shown, since the Load handler opens it. The Create
 * button asks for the output path, builds one Segment per piece in m_TranslationControl, marks
 * duplicates, saves, and sets ok before closing; a caller reads ok and FileName afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TranslationHelper;

namespace WordListCreator2.Forms
{
    public class CreateFormTextFile : Form
    {
        private IContainer components;
        private Button button1;
        private SaveFileDialog saveFileDialog1;
        private CheckBox checkBox1;
        private GroupBox groupBox1;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox5;

        /// <summary>
        /// Whole text of TextFileName, filled by the Load handler and read by GetSlitLines.
        /// </summary>
        public string m_text;
        /// <summary>
        /// Stays false unless a file was saved; cancelling the save dialog leaves it false.
        /// </summary>
        public bool ok;
        public string FileName;
        public TranslationControl m_TranslationControl;
        public string TextFileName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            button1 = new Button();
            saveFileDialog1 = new SaveFileDialog();
            checkBox1 = new CheckBox();
            groupBox1 = new GroupBox();
            checkBox2 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox5 = new CheckBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Location = new Point(228, 196);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 0;
            button1.Text = "Create";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(27, 87);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(115, 17);
            checkBox1.TabIndex = 3;
            checkBox1.Text = "Question Marks (?)";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(checkBox5);
            groupBox1.Controls.Add(checkBox3);
            groupBox1.Controls.Add(checkBox2);
            groupBox1.Controls.Add(checkBox1);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(194, 207);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Split Text At";
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Location = new Point(27, 128);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(73, 17);
            checkBox2.TabIndex = 4;
            checkBox2.Text = "Periods (.)";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += checkBox2_CheckedChanged;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Location = new Point(27, 166);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(125, 17);
            checkBox3.TabIndex = 5;
            checkBox3.Text = "Explanation Marks (!)";
            checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Checked = true;
            checkBox5.CheckState = CheckState.Checked;
            checkBox5.Location = new Point(27, 49);
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size(80, 17);
            checkBox5.TabIndex = 9;
            checkBox5.Text = "End of Line";
            checkBox5.UseVisualStyleBackColor = true;
            // 
            // CreateFormTextFile
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(315, 245);
            Controls.Add(groupBox1);
            Controls.Add(button1);
            Name = "CreateFormTextFile";
            Text = "CreateFormTextFile";
            Load += CreateFormTextFile_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        public CreateFormTextFile()
        {
            InitializeComponent();
            ok = false;
            FileName = "";
            m_TranslationControl = new TranslationControl();
            TextFileName = "";
            m_text = "";
        }

        /// <summary>
        /// Splits every string in sc at the regular expression Pattern and puts the literal match
        /// back on the end of each piece, so pieces keep their delimiter. Example: "Hi? Yes? No"
        /// with "?" and "[?]" gives "Hi?", " Yes?", " No"; "Hi?" gives "Hi?" and an empty piece
        /// that is then dropped.
        /// </summary>
        public System.Collections.Specialized.StringCollection Split(string match, string Pattern, System.Collections.Specialized.StringCollection sc)
        {
            List<string[]> matches = new List<string[]>();
            Regex r;
            for (int m = 0; m < sc.Count; m++)
            {
                string[] matchesLocal;
                r = new Regex(Pattern);
                string[] s = r.Split(sc[m]);
                int lastIndex;
                matchesLocal = new string[s.Length];
                for (int i = 0; i < s.Length; i++)
                {
                    // The last piece has no delimiter after it unless the whole input ends with
                    // match, which the LastIndexOf test checks, and the piece is not the empty
                    // one that Regex.Split leaves after a final match. If match does not occur,
                    // LastIndexOf gives -1 and the piece is kept as is.
                    if (i == (s.Length - 1))
                    {
                        lastIndex = sc[m].LastIndexOf(match);
                        if ((lastIndex + match.Length) < sc[m].Length || s[i].Length == 0)
                        {
                            matchesLocal[i] = s[i];
                        }
                        else
                        {
                            matchesLocal[i] = s[i] + match;
                        }
                    }
                    else
                    {
                        matchesLocal[i] = s[i] + match;
                    }
                }
                matches.Add(matchesLocal);
            }
            // The caller's collection is not changed; a new collection is built and returned,
            // without empty pieces.
            sc = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = 0; j < matches[i].Length; j++)
                {
                    if (matches[i][j].Length > 0)
                    {
                        sc.Add(matches[i][j]);
                    }
                }
            }
            return sc;
        }

        /// <summary>
        /// Applies the checked splits in a fixed order, each to the output of the one before:
        /// question marks, periods, exclamation marks, then line ends. Example: "A. B\r\nC" with
        /// periods and line ends gives "A.", " B\r\n", "C". Only "\r\n" counts as a line end. With
        /// no box checked, the whole text, even if empty, is one piece.
        /// </summary>
        public string[] GetSlitLines()
        {
            System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();

            bool spliyQuetMarks = checkBox1.Checked;
            bool splitPeriods = checkBox2.Checked;
            bool splitExMarks = checkBox3.Checked;
            bool splitLines = checkBox5.Checked;

            sc.Add(m_text);
            if (spliyQuetMarks)
            {
                sc = Split("?", "[?]", sc);
            }
            if (splitPeriods)
            {
                sc = Split(".", "[.]", sc);
            }
            if (splitExMarks)
            {
                sc = Split("!", "[!]", sc);
            }
            if (splitLines)
            {
                sc = Split("\r\n", "\\r\\n", sc);
            }
            string[] strLines = new string[sc.Count];
            for (int x = 0; x < sc.Count; x++)
            {
                strLines[x] = sc[x];
            }
            return strLines;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = "Specify Translation File";
            saveFileDialog1.Filter = "Translation File (txf)|*.txf";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Each piece becomes an untouched segment whose source and edited source are
                // equal; they are appended to whatever segments the control already holds.
                FileName = saveFileDialog1.FileName;
                Cursor = Cursors.WaitCursor;
                string[] splitLines = GetSlitLines();
                for (int x = 0; x < splitLines.Length; x++)
                {
                    Segment s = new Segment();
                    s.Source = splitLines[x];
                    s.EditedSource = splitLines[x];
                    s.Translation = "";
                    s.CurrentStatus = Status.Untouched;
                    m_TranslationControl.Data.SegmentList.Add(s);
                }
                // Duplicates are marked after all segments are added and before saving, so the
                // saved file includes the marks.
                m_TranslationControl.Data.SetDuplicates();
                m_TranslationControl.Save(FileName);
                Cursor = Cursors.Default;
                ok = true;
                Close();
            }

        }

        private void CreateFormTextFile_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // StreamReader with only a path reads UTF-8 by default and honours a byte order mark,
            // so text in another encoding without a mark may be misread.
            StreamReader sr = new StreamReader(TextFileName);
            m_text = sr.ReadToEnd();
            sr.Close();
            Cursor = Cursors.Default;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
