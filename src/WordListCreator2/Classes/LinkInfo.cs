/*
 * Pairs a file name with its path; converted to text, an instance shows only the name.
 */
namespace WordListCreator2.Classes
{
    public class LinkInfo
    {
        public string filename;
        public string filepath;

        public LinkInfo()
        {
            filename = "";
            filepath = "";
        }

        public override string ToString()
        {
            return filename;
        }
    }
}
