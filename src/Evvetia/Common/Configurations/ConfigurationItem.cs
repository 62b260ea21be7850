using Scheduler.Core.Enums;

namespace Evvetia.Common.Configurations
{
    /// <summary>
    /// What kind of client this program is: set once at start by the program.
    /// </summary>
    public class ConfigurationItem
    {
        public EncryptionType EncryptionType { get; set; }

        public UiTechnology UiType { get; set; }

        public ExamType ExamType { get; set; }
    }
}
