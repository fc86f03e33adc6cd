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
            ConnStr = " Data Source=db-host.example\\ACROSS;Initial Catalog=across_db-host_12h25m_21_08_2009;Uid=sa;Pwd=<password>;";
            // A connection string configured in the environment replaces the fixed one.
            string configured = System.Environment.GetEnvironmentVariable("TRANSLATION_SERVER_CONNECTION");
            if (!string.IsNullOrEmpty(configured))
            {
                ConnStr = configured;
            }
        }
    }
}
