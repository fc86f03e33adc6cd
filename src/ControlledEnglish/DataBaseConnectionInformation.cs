namespace ControlledEnglish
{
    public class DataBaseConnectionInformation
    {
        /// <summary>
        /// Connection string handed to database access code; set once by the constructor.
        /// </summary>
        public string ConnStr;
        public DataBaseConnectionInformation()
        {
            // No account is kept in code: Windows sign-in is used unless a connection string
            // with an account is configured in the environment, which replaces the fixed one.
            ConnStr = " Data Source=db-host.example\\ACROSS;Initial Catalog=across_db-host_12h25m_21_08_2009;Integrated Security=True;";
            string configured = System.Environment.GetEnvironmentVariable("TRANSLATION_SERVER_CONNECTION");
            if (!string.IsNullOrEmpty(configured))
            {
                ConnStr = configured;
            }
        }
    }
}
