/*
 * Tests the word-list tool's windows end to end through FormDriver. Each test shows a form, fills
 * its controls by name, clicks its buttons and reads the results back from the list box, labels or
 * saved files. A dialog that a click opens modally is handled by the callbacks passed to
 * FormDriver.WithModal, one callback for each dialog in the order the clicks open them. Tests that
 * write files use a random temp path and delete it at the end.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TranslationHelper;
using WordListCreator2.Forms;
using Xunit;

namespace Tests
{
    public class WordListCreator2Tests
    {
        /// <summary>
        /// Shows the tool and puts the text in textBox1, then returns it; callers must Close it.
        /// </summary>
        static Create_Word_List_From_Text ShowTool(string text)
        {
            Create_Word_List_From_Text tool = new Create_Word_List_From_Text();
            tool.Show();
            FormDriver.Get<TextBox>(tool, "textBox1").Text = text;
            return tool;
        }

        /// <summary>
        /// Turns each listBox1 item into a string so the result can be compared with a string
        /// array.
        /// </summary>
        static string[] Items(Form tool)
        {
            return FormDriver.Get<ListBox>(tool, "listBox1").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void MainWindowOpensTheToolWithItsRegistrationState()
        {
            AllForms main = new AllForms();
            main.Show();
            // Stays null if no modal form opens, and the assertions below would then fail with a
            // NullReferenceException.
            Create_Word_List_From_Text opened = null;
            FormDriver.WithModal(() => FormDriver.Click(main, "button1"),
                form => { opened = (Create_Word_List_From_Text)form; form.Close(); });
            main.Close();
            Assert.Equal("27", opened.ProgramID);
            Assert.False(opened.Registered);
        }

        [Fact]
        public void WordListCountsWordsByFrequency()
        {
            Create_Word_List_From_Text tool = ShowTool("The cat and the hat");
            // With checkBox1 set, each line reads "count\tword". "The" and "the" merge into one
            // lowercase entry with count 2. The other words follow alphabetically, and 5 words are
            // counted in total.
            FormDriver.Get<CheckBox>(tool, "checkBox1").Checked = true;
            FormDriver.Click(tool, "button2");
            Assert.Equal(new[] { "2\tthe", "1\tand", "1\tcat", "1\that" }, Items(tool));
            Assert.StartsWith("Total: 5", FormDriver.Get<Label>(tool, "label1").Text);
            // Each of "One." and "Two." occurs twice, and one of them comes after a line break.
            // Both still count 2, in lowercase.
            FormDriver.Get<TextBox>(tool, "textBox1").Text = "One. Two. One.\r\nTwo.";
            FormDriver.Get<ComboBox>(tool, "comboBox1").SelectedIndex = 3; // Basic Sentence
            FormDriver.Click(tool, "button2");
            Assert.Equal(new[] { "2\tone.", "2\ttwo." }, Items(tool));
            tool.Close();
        }

        [Fact]
        public void AnagramFindsWordsMadeOfTheLetters()
        {
            // "tee" is left out because it needs two e's and "tea" has one. The three matches come
            // out in alphabetical order.
            Create_Word_List_From_Text tool = ShowTool("eat ate tea tee");
            FormDriver.Get<TextBox>(tool, "textBox2").Text = "tea";
            FormDriver.Click(tool, "button3");
            Assert.Equal(new[] { "ate", "eat", "tea" }, Items(tool));
            tool.Close();
        }

        [Fact]
        public void TranslationFileIsSplitAndSaved()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string textFile = Path.Combine(folder, "text.txt");
            File.WriteAllText(textFile, "One.\r\nTwo.\r\nOne.\r\n");
            string txf = Path.Combine(folder, "out.txf");
            Create_Word_List_From_Text tool = ShowTool("");

            // The tool's open dialog is answered with textFile, and its text must load unchanged,
            // CRLF line ends included.
            FormDriver.WithModal(() => FormDriver.Click(tool, "button1"),
                dialog => FormDriver.AnswerFileDialog(FormDriver.Get<OpenFileDialog>(tool, "openFileDialog1"), textFile));
            Assert.Equal("One.\r\nTwo.\r\nOne.\r\n", FormDriver.Get<TextBox>(tool, "textBox1").Text);
            // button4 opens CreateFormTextFile, and its button1 opens the save dialog. That dialog
            // belongs to the second form, so it is looked up through Application.OpenForms.
            FormDriver.WithModal(() => FormDriver.Click(tool, "button4"),
                create => FormDriver.Click(create, "button1"),
                dialog => FormDriver.AnswerFileDialog(FormDriver.Get<SaveFileDialog>(Application.OpenForms.OfType<CreateFormTextFile>().Single(), "saveFileDialog1"), txf));
            tool.Close();

            TranslationControl control = new TranslationControl();
            control.Open(txf);
            // The XML reader gives line ends back as "\n".
            Assert.Equal(new[] { "One.\n", "Two.\n", "One.\n" }, control.Data.SegmentList.Select(s => s.Source).ToArray());
            // The third segment repeats the first one, so it is marked Duplicate and points back
            // to index 0.
            Assert.Equal(Status.Duplicate, control.Data.SegmentList[2].CurrentStatus);
            Assert.Equal(0, control.Data.SegmentList[2].m_DuplicateObject.IndexOfFirstInstance);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WordPairsListTheMostFrequentTranslationFirst()
        {
            string txf = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txf");
            TranslationControl control = new TranslationControl();
            // "cat" occurs in two source segments, and both of their translations contain "chat".
            foreach (string[] pair in new[] { new[] { "the cat", "le chat" }, new[] { "the dog", "le chien" }, new[] { "a cat", "un chat" } })
            {
                control.Data.SegmentList.Add(new Segment { Source = pair[0], EditedSource = pair[0], Translation = pair[1] });
            }
            control.Save(txf);
            Create_Word_List_From_Text tool = ShowTool("");

            FormDriver.WithModal(() => FormDriver.Click(tool, "button5"),
                dialog => FormDriver.AnswerFileDialog(FormDriver.Get<OpenFileDialog>(tool, "openFileDialog1"), txf));
            string[] items = Items(tool);
            tool.Close();
            File.Delete(txf);

            // The line after "cat" holds its translation candidates and must match exactly.
            int cat = System.Array.IndexOf(items, "cat");
            Assert.True(cat >= 0);
            Assert.Equal("\t1 chat\t2", items[cat + 1]);

            // A sentence match that runs on into the next segment has no segment of its own.
            TranslationControl joined = new TranslationControl();
            // "One" has no full stop, so a BasicSentence match would run on through "Two.".
            joined.Data.SegmentList.Add(new Segment { Source = "One", Translation = "Un" });
            joined.Data.SegmentList.Add(new Segment { Source = "Two.", Translation = "Deux." });
            var solved = new WordListCreator2.Classes.Solver_AFast().Solve(new WordListCreator2.Classes.RegularExpressionPatterns().BasicSentence, true, joined);
            // Single requires exactly one result, and its list must be empty.
            Assert.Empty(solved.Single().m_list);
        }

        [Fact]
        public void InvalidKeyIsRefused()
        {
            Create_Word_List_From_Text tool = ShowTool("");
            FormDriver.Get<TextBox>(tool, "textBox3").Text = "12345x";
            FormDriver.Click(tool, "button6");
            Assert.False(tool.Registered);
            Assert.StartsWith("Key refused", FormDriver.Get<Label>(tool, "label2").Text);
            tool.Close();
            // A newly made main window still reads Registered as false, so the refused key was not
            // kept.
            Assert.False(FormDriver.Get<bool>(new AllForms(), "Registered"));
        }
    }
}
