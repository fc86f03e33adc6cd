/*
 * Lists highlight states, each as a Selected and an UnSelected pair, for read-only, duplicate and
 * each workflow status.
 */
using System.Xml.Serialization;

namespace TranslationHelper
{
    public enum HighlightColors
    {
        SelectedReadOnly, UnSelectedReadOnly,
        SelectedDuplicate, UnSelectedDuplicate,
        /// <summary>
        /// Follows Statusx order from NotSet to Released, leaving out Duplicate, which has its own
        /// pair above.
        /// </summary>
        SelectedNotSet, SelectedUntouched, SelectedTouched, SelectedTranslated, SelectedCorrected, SelectedReviewed, SelectedChecked, SelectedCorrectedAgain, SelectedReleased,
        UnSelectedNotSet, UnSelectedUntouched, UnSelectedTouched, UnSelectedTranslated, UnSelectedCorrected, UnSelectedReviewed, UnSelectedChecked, UnSelectedCorrectedAgain, UnSelectedReleased
    }    
}
