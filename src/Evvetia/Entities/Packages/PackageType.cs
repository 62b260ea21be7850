using System.ComponentModel;

namespace Evvetia.Entities.Packages
{
    /// <summary>
    /// Kind of a package request. Package5 is the ordinary request for packages of 5 and 15 kits;
    /// the StateCommissione kinds are reserve packs for the commission member, each saved to its
    /// own folder on the drive.
    /// </summary>
    public enum PackageType
    {
        [Description("Пакеты с ЭМ")]
        Package5,
        [Description("Резервный пакет члена ГЭК (печать ЭМ)")]
        StateCommissionePrint,
        [Description("Резервный пакет члена ГЭК (аудирование)")]
        StateCommissioneListening,
        [Description("Резервный пакет члена ГЭК (КЕГЭ)")]
        StateCommissioneKege,
        [Description("Резервный пакет члена ГЭК (устная часть)")]
        StateCommissioneVoiceFiles
    }
}
