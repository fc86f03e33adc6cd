/*
 * Holds a name and a value string; ToString returns only Name, so anything that shows the object
 * through ToString displays the name while Value travels with it.
 */
namespace WordListCreator
{
	public class SimpleNameValue
	{
        public string Name;
        public string Value;
        
		public SimpleNameValue()
		{
           Name = "";
           Value = "";
		}
        
        public SimpleNameValue(string m_Name , string m_Value)
        {
           Name = m_Name;
           Value = m_Value;
        }  
        
        public override string ToString()
        {
           return Name ;        
        }         
	} // end class SimpleNameValue
} // end namespace WordListCreator
