using System;
using System.Windows.Forms;

namespace WordListCreator2
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must run before any window is created.
            // SetCompatibleTextRenderingDefault throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This call blocks until the main window closes.
            Application.Run(new Forms.AllForms());
        }
    }
}
