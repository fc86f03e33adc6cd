/*
 * Declares translation statuses, and Statusx adds five review stages after Translated.
 */
using System.Xml.Serialization;

namespace TranslationHelper
{
    public enum Status { NotSet, Duplicate, Untouched, Touched, Translated };
    /// <summary>
    /// The first five names keep the same numbers 0 to 4 as in Status.
    /// </summary>
    public enum Statusx { NotSet, Duplicate, Untouched, Touched, Translated, Corrected,Reviewed,Checked,CorrectedAgain,Released };
}
