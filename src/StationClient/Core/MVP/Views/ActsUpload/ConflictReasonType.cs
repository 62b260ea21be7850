/*
 * Lists conflict reasons numbered from 1, each with a Description attribute for display text.
 */
using System.ComponentModel;

namespace StationClient.Core.MVP.Views.ActsUpload
{
    public enum ConflictReasonType
    {
        [Description("разные номера компьютеров")]
        DuplicateComputerUniqueHash = 1,

        [Description("разные компьютеры")]
        DuplicatePositionNumber = 2,

        [Description("разные настройки")]
        DuplicateOtherSettings = 3
    }
}
