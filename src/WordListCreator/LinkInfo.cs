namespace WordListCreator
{
	/// <summary>
	/// Summary description for LinkInfo.
	/// </summary>
	public class LinkInfo
	{
        //the file name
        public string filename;
        //the file path
        public string filepath;

        //constructor
		public LinkInfo()
		{
            // Empty strings rather than null, so ToString never returns null.
            filename = "";
            filepath = "";
		} // end LinkInfo constructor

        //to string function
        public override string ToString()
        {
            // Only the file name is returned, so a list control holding these objects shows the
            // name and not the path.
            return filename;
        } // end ToString

	} // end LinkInfo
} // end namespace WordListCreator
