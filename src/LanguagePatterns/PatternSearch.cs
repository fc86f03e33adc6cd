using System.Xml.Serialization;
using System.Windows.Forms;

namespace LanguagePatterns
{
}
