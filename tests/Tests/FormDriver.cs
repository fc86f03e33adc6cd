using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives WinForms windows from the tests as a person would: modal forms (Mono's file dialogs
    /// and message boxes among them) are answered from a timer on the test's own thread.
    /// </summary>
    static class FormDriver
    {
        /// <summary>
        /// Runs trigger, which opens modal forms, and hands each one that opens in turn to the
        /// next answer, which must close it.
        /// </summary>
        public static void WithModal(Action trigger, params Action<Form>[] answers)
        {
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int next = 0;
            Exception error = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!known.Contains(form) && form.Visible && next < answers.Length)
                    {
                        known.Add(form);
                        Action<Form> answer = answers[next++];
                        // Run outside the tick, so a modal form the answer opens gets its own answer.
                        form.BeginInvoke((Action)(() =>
                        {
                            try { answer(form); }
                            catch (Exception ex) { error = error ?? ex; form.Close(); }
                        }));
                    }
                }
            };
            timer.Start();
            try { trigger(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (error != null) throw new Exception("answer failed", error);
            Assert.Equal(answers.Length, next);
        }

        /// <summary>
        /// Runs action, closing each message box it shows as a person would; returns their texts.
        /// </summary>
        public static List<string> AnsweringMessageBoxes(Action action)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                    {
                        shown.Add(Get<string>(form, "msgbox_text"));
                        form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return shown;
        }

        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            while (type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        /// <summary>Types the path into a shown file dialog and presses its Open or Save button.</summary>
        public static void AnswerFileDialog(FileDialog dialog, string path)
        {
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }
    }
}
