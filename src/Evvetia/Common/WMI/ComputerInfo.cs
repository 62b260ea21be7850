using System;
using System.Text;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// Facts about this computer, logged at start and sent with the station's act.
    /// </summary>
    [Serializable]
    public class ComputerInfo
    {
        public string ComputerName { get; set; }
        public string UserName { get; set; }
        public string OperatingSystem { get; set; }
        public bool Is64BitOperatingSystem { get; set; }
        public int ProcessorCount { get; set; }
        public string RuntimeVersion { get; set; }
        /// <summary>Removable drives (root paths); empty when USB tracking is off.</summary>
        public string[] UsbDrives { get; set; } = new string[0];
        public string[] Printers { get; set; } = new string[0];

        public override string ToString()
        {
            var text = new StringBuilder();
            text.AppendLine($"Компьютер: {ComputerName}, пользователь: {UserName}");
            text.AppendLine($"ОС: {OperatingSystem} ({(Is64BitOperatingSystem ? "64" : "32")}-бит), процессоров: {ProcessorCount}, среда: {RuntimeVersion}");
            text.AppendLine($"Съёмные диски: {string.Join(", ", UsbDrives ?? new string[0])}");
            text.Append($"Принтеры: {string.Join(", ", Printers ?? new string[0])}");
            return text.ToString();
        }
    }
}
