/*
 * Stores a name and value string pair; its text form is the name alone, and the parameterless
 * constructor starts both empty.
 */
namespace WordListCreator2.Classes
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

        public SimpleNameValue(string m_Name, string m_Value)
        {
            Name = m_Name;
            Value = m_Value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
