using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums.Common
{
    /// <summary>
    /// Kind of a DBO No. 2 sheet. China and Phys have their own templates and markers; every
    /// other request is the standard sheet.
    /// </summary>
    public enum BlankKind
    {
        [Description("Стандартный")]
        Standard,
        [Description("Китайский язык")]
        China,
        [Description("Физика")]
        Phys
    }
}
