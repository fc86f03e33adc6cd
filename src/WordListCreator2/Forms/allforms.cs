/*
 * Main window that maximizes on load and opens the word-list form modally from its button. It
 * passes along whether a stored registration key was accepted, together with the program
 * identifier.
 */
using System;
using System.Windows.Forms;

namespace WordListCreator2.Forms
{
    public partial class AllForms : System.Windows.Forms.Form
    {


        public bool Registered;
        public string ProgramID;

        public AllForms()
        {
            InitializeComponent();
            ProgramID = "27";
            Registered = false;
            // The stored key counts only while NumberClass still accepts it.
            Classes.Registration registration = new Classes.Registration();
            registration.OpenDataFile();
            Registered = registration.m_RegistrationData.ValildKey && new Classes.NumberClass().ValidateKey(registration.m_RegistrationData.RegistrationKey);
        }

        private void AllForms_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }


        private void button1_Click(object sender, EventArgs e)
        {
            Create_Word_List_From_Text frm = new Create_Word_List_From_Text();
            frm.Registered = Registered;
            frm.ProgramID = ProgramID;
            // The child receives this window's Registered and ProgramID fields as they stand now,
            // and ShowDialog blocks until the child closes.
            frm.ShowDialog();
        }
    }
}
