/*
 * Runs several text tools over the text in textBox1, which the Open Text button fills from a file
 * whose path it keeps in TextFileName. The pattern chosen in comboBox1 goes to both the word
 * counter and the word-pair solver, and both fill listBox1 through a ref argument; the anagram
 * handler fills it directly. The translation-file dialog gets only TextFileName, so it depends on
 * a file having been opened, not on what the box holds now. A key that NumberClass accepts is
 * saved through Registration and sets Registered, which label2 shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TranslationHelper;
using WordListCreator2.Classes;

namespace WordListCreator2.Forms
{
    /// <summary>
    /// The word-list tool: word frequencies, anagrams, translation files, word pairs and
    /// registration, all on the text loaded into textBox1.
    /// </summary>
    public class Create_Word_List_From_Text : Form
    {
        private IContainer components;
        private TextBox textBox1;
        private Button button1;
        private OpenFileDialog openFileDialog1;
        private ComboBox comboBox1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Button button2;
        private Label label1;
        private ListBox listBox1;
        private TextBox textBox2;
        private Button button3;
        private Button button4;
        private Button button5;
        private CheckBox checkBox5;
        private Label label2;
        private TextBox textBox3;
        private Button button6;

        /// <summary>
        /// Starts false in the constructor and turns true only in button6_Click, after an accepted
        /// key has been saved; ShowRegistration turns it into label2's text.
        /// </summary>
        public bool Registered;
        public string ProgramID;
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

        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            button1 = new Button();
            openFileDialog1 = new OpenFileDialog();
            comboBox1 = new ComboBox();
            checkBox1 = new CheckBox();
            checkBox2 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox4 = new CheckBox();
            button2 = new Button();
            label1 = new Label();
            listBox1 = new ListBox();
            textBox2 = new TextBox();
            button3 = new Button();
            button4 = new Button();
            button5 = new Button();
            checkBox5 = new CheckBox();
            label2 = new Label();
            textBox3 = new TextBox();
            button6 = new Button();
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Location = new Point(12, 12);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(360, 200);
            textBox1.TabIndex = 0;
            // 
            // button1
            // 
            button1.Location = new Point(12, 218);
            button1.Name = "button1";
            button1.Size = new Size(100, 23);
            button1.TabIndex = 1;
            button1.Text = "Open Text...";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Location = new Point(12, 250);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(200, 21);
            comboBox1.TabIndex = 2;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(12, 280);
            checkBox1.Name = "checkBox1";
            checkBox1.TabIndex = 3;
            checkBox1.Text = "Show Frequency Numbers";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Location = new Point(12, 303);
            checkBox2.Name = "checkBox2";
            checkBox2.TabIndex = 4;
            checkBox2.Text = "Sort Alphabetically First";
            checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Location = new Point(200, 280);
            checkBox3.Name = "checkBox3";
            checkBox3.TabIndex = 5;
            checkBox3.Text = "Show Word Count";
            checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.Location = new Point(200, 303);
            checkBox4.Name = "checkBox4";
            checkBox4.TabIndex = 6;
            checkBox4.Text = "Show Percentage of Total";
            checkBox4.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            button2.Location = new Point(12, 330);
            button2.Name = "button2";
            button2.Size = new Size(120, 23);
            button2.TabIndex = 7;
            button2.Text = "Create Word List";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(140, 335);
            label1.Name = "label1";
            label1.TabIndex = 8;
            label1.Text = "";
            // 
            // listBox1
            // 
            listBox1.Location = new Point(384, 12);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(300, 420);
            listBox1.TabIndex = 9;
            // 
            // textBox2
            // 
            textBox2.Location = new Point(12, 362);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(120, 20);
            textBox2.TabIndex = 10;
            // 
            // button3
            // 
            button3.Location = new Point(140, 360);
            button3.Name = "button3";
            button3.Size = new Size(120, 23);
            button3.TabIndex = 11;
            button3.Text = "Solve Anagram";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;
            // 
            // button4
            // 
            button4.Location = new Point(12, 390);
            button4.Name = "button4";
            button4.Size = new Size(160, 23);
            button4.TabIndex = 12;
            button4.Text = "Create Translation File...";
            button4.UseVisualStyleBackColor = true;
            button4.Click += button4_Click;
            // 
            // button5
            // 
            button5.Location = new Point(12, 420);
            button5.Name = "button5";
            button5.Size = new Size(160, 23);
            button5.TabIndex = 13;
            button5.Text = "Word Pairs...";
            button5.UseVisualStyleBackColor = true;
            button5.Click += button5_Click;
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Checked = true;
            checkBox5.CheckState = CheckState.Checked;
            checkBox5.Location = new Point(180, 424);
            checkBox5.Name = "checkBox5";
            checkBox5.TabIndex = 14;
            checkBox5.Text = "Source Language";
            checkBox5.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 455);
            label2.Name = "label2";
            label2.TabIndex = 15;
            label2.Text = "";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(12, 475);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(200, 20);
            textBox3.TabIndex = 16;
            // 
            // button6
            // 
            button6.Location = new Point(220, 473);
            button6.Name = "button6";
            button6.Size = new Size(75, 23);
            button6.TabIndex = 17;
            button6.Text = "Register";
            button6.UseVisualStyleBackColor = true;
            button6.Click += button6_Click;
            // 
            // Create_Word_List_From_Text
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 510);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(comboBox1);
            Controls.Add(checkBox1);
            Controls.Add(checkBox2);
            Controls.Add(checkBox3);
            Controls.Add(checkBox4);
            Controls.Add(button2);
            Controls.Add(label1);
            Controls.Add(listBox1);
            Controls.Add(textBox2);
            Controls.Add(button3);
            Controls.Add(button4);
            Controls.Add(button5);
            Controls.Add(checkBox5);
            Controls.Add(label2);
            Controls.Add(textBox3);
            Controls.Add(button6);
            Name = "Create_Word_List_From_Text";
            Text = "Create Word List From Text";
            Load += Create_Word_List_From_Text_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public Create_Word_List_From_Text()
        {
            InitializeComponent();
            Registered = false;
            ProgramID = "";
            TextFileName = "";
            RegularExpressionPatterns patterns = new RegularExpressionPatterns();
            // Each item pairs a name with a pattern; GetPattern returns the Value of whichever
            // item is selected.
            comboBox1.Items.Add(new SimpleNameValue("Word", patterns.Word));
            comboBox1.Items.Add(new SimpleNameValue("Word With Apostrophe", patterns.WordWithApostrophe));
            comboBox1.Items.Add(new SimpleNameValue("Word With Apostrophe And Dash", patterns.WordWithApostropheAndDash));
            comboBox1.Items.Add(new SimpleNameValue("Basic Sentence", patterns.BasicSentence));
            // Selecting index 0 keeps SelectedItem non-null for GetPattern's cast, and the
            // DropDownList style means only these four entries can be chosen.
            comboBox1.SelectedIndex = 0;
        }

        private string GetPattern()
        {
            return ((SimpleNameValue)comboBox1.SelectedItem).Value;
        }

        private void ShowRegistration()
        {
            label2.Text = Registered ? "Registered" : "Not registered";
        }

        private void Create_Word_List_From_Text_Load(object sender, EventArgs e)
        {
            ShowRegistration();
        }

        /// <summary>
        /// Loads a text file into the text box and remembers its name for the translation file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "Open Text File";
            openFileDialog1.Filter = "Text File (txt)|*.txt|All Files|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // This is what button4_Click checks and passes on; it changes only when the dialog
                // is confirmed.
                TextFileName = openFileDialog1.FileName;
                StreamReader sr = new StreamReader(TextFileName);
                textBox1.Text = sr.ReadToEnd();
                sr.Close();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            WordCounter wordCounter = new WordCounter();
            // The four flags are copied from the check boxes on every click, so each list follows
            // the boxes as they are at that moment.
            wordCounter.ShowFrequencyNumbers = checkBox1.Checked;
            wordCounter.SortAlphabeticallyFirst = checkBox2.Checked;
            wordCounter.ShowWordCount = checkBox3.Checked;
            wordCounter.ShowPercentageOfTotal = checkBox4.Checked;
            List<MatchUnit> list = wordCounter.SortFromText(textBox1.Text, GetPattern());
            // LoadListBox takes no list, so it fills listBox1 from what this counter built in
            // SortFromText and has to stay after that call.
            wordCounter.LoadListBox(ref listBox1);
            label1.Text = "Total: " + wordCounter.Total + "  Distinct: " + list.Count;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // textBox2 is passed first and the whole text of textBox1 second; only each result's
            // word is shown, after the box is cleared.
            List<MatchUnit> list = new AnagramSolver().solve(textBox2.Text, textBox1.Text);
            listBox1.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                listBox1.Items.Add(list[i].word);
            }
        }

        /// <summary>
        /// CreateFormTextFile reads TextFileName on Load, so a text file must have been opened first.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (TextFileName == "")
            {
                MessageBox.Show("Open a text file first.");
                return;
            }
            CreateFormTextFile frm = new CreateFormTextFile();
            frm.TextFileName = TextFileName;
            frm.ShowDialog();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // The dialog is shared with button1_Click, so each handler sets its own Title and
            // Filter before showing it.
            openFileDialog1.Title = "Open Translation File";
            openFileDialog1.Filter = "Translation File (txf)|*.txf";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                TranslationControl control = new TranslationControl();
                control.Open(openFileDialog1.FileName);
                Solver_A solver = new Solver_A();
                // checkBox5 starts checked, so the source-language side is used unless it is
                // cleared.
                List<Solver_A_DataElement> list = solver.Solve(GetPattern(), checkBox5.Checked, control);
                solver.FormatDataForListBox(list, ref listBox1);
            }
        }

        /// <summary>
        /// Only a key that NumberClass accepts is stored; any other changes nothing.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            // Spaces around a pasted key are trimmed before validation.
            string key = textBox3.Text.Trim();
            if (new NumberClass().ValidateKey(key))
            {
                Registration registration = new Registration();
                registration.m_RegistrationData.RegistrationKey = key;
                registration.m_RegistrationData.ValildKey = true;
                registration.SaveDataFile();
                // Registered is set only after SaveDataFile returns; if saving throws, the form
                // stays unregistered.
                Registered = true;
                ShowRegistration();
            }
            else
            {
                // A refused key leaves Registered and the saved data as they were; only label2
                // changes.
                label2.Text = "Key refused: not registered";
            }
        }
    }
}
