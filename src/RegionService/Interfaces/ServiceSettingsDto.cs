using System.Runtime.Serialization;
using FP.UrlManagement;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Snapshot of the saved service settings, returned by GetServiceSettings.
    /// </summary>
    public class ServiceSettingsDto
    {
        /// <summary>
        /// Название папки для выгрузки архива
        /// </summary>
        [DataMember]
        public string FolderToSave { get; set; }

        /// <summary>
        /// Название папки для скачивания архива
        /// </summary>
        [DataMember]
        public string FolderToDownload { get; set; }

        /// <summary>
        /// Название папки для генерации файлов для отчетов
        /// </summary>
        [DataMember]
        public string FolderToGenerateReport { get; set; }

        /// <summary>
        /// Нужно ли автоматическое сохранение
        /// </summary>
        [DataMember]
        public bool IsAutoSave { get; set; }

        /// <summary>
        /// Группировать файлы при сохранении архива
        /// </summary>
        [DataMember]
        public BlankSaveGroupType GroupType { get; set; }

        /// <summary>
        /// Выбранная волна
        /// </summary>
        [DataMember]
        public Waves SelectedWave { get; set; }

        /// <summary>
        /// Отрицательный результат проверки связи с ФЦТОВ
        /// </summary>
        [DataMember]
        public bool CantConnectToFederal { get; set; }

        /// <summary>
        /// Код региона устанавливаемый локально
        /// </summary>
        [DataMember]
        public int RegionCodeWithoutFederal { get; set; }

        /// <summary>
        /// Можно ли менять хранилище
        /// </summary>
        [DataMember]
        public bool FileStorageCanChange { get; set; }
    }
}
