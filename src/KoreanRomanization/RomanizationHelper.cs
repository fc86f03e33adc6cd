/*
 * Declares an empty class with no members or behavior.
 */
namespace KoreanRomanization
{
    class RomanizationHelper
    {
    }
}
