using System;
using System.IO;
using SqlServerStandIn;

namespace Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in in-process on a free port of 127.0.0.1 with the test's own
    /// data script, and points the connection setting at it until disposed.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        readonly TdsServer m_server;
        readonly string m_script = Path.GetTempFileName();

        public StandIn(string dataScript)
        {
            File.WriteAllText(m_script, dataScript);
            m_server = new TdsServer(0, m_script);
            m_server.Start();
            Environment.SetEnvironmentVariable("TRANSLATION_SERVER_CONNECTION",
                "Data Source=127.0.0.1," + m_server.Port + ";User ID=sa;Password=stand-in;Pooling=false");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TRANSLATION_SERVER_CONNECTION", null);
            m_server.Stop();
            File.Delete(m_script);
        }

        /// <summary>One document (7): English language row 10 (1033), Korean 11 (1042).</summary>
        public const string Languages =
            "INSERT INTO dbo.Languages VALUES (10, 1, 7, 1, 1033);\n" +
            "INSERT INTO dbo.Languages VALUES (11, 2, 7, 0, 1042);\n" +
            "INSERT INTO dbo.Languages VALUES (12, 1, 8, 1, 1033);\n";

        public static string Paragraph(int id, int pIndex, int language, int state, string text, string binHex = "NULL")
        {
            return "INSERT INTO dbo.Paragraphs (Id, PIndex, TransFlags, LockState, Id_Language, Id_ParagraphState, XmlData, BinData) VALUES (" +
                id + ", " + pIndex + ", 0, 0, " + language + ", " + state + ", '<paragraph PIndex=\"" + pIndex + "\"><text>" + text + "</text></paragraph>', " + binHex + ");\n";
        }
    }
}
