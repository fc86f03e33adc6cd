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
        }
    }
}
