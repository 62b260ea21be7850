using System;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// Record of a full package archive. The flags below derive the allowed actions from Status
    /// alone.
    /// </summary>
    [DataContract]
	public class FullPackageDto : ITransferFile
    {
        [DataMember]
		public FullPackageType FullPackageType { get; set; }

        [DataMember]
        public int Number { get; set; }
        
        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }
        
        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public string SubjectName { get; set; }

        [DataMember]
        public int PackageCount { get; set; }

        [DataMember]
        public string PackageHash { get; set; }

        [DataMember]
        public string PackagePath { get; set; }

        /// <summary>
        /// long, so a package archive can exceed 2 GB, unlike the int FileLength in
        /// InvoicePackagesDto.
        /// </summary>
        [DataMember]
        public long FileLength { get; set; }

        [DataMember]
        public FullPackageStatuses Status { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime? LastModifydDate { get; set; }

        /// <summary>
        /// True only for Downloading, while CanDownload also admits BadChecksum, Downloaded,
        /// Unpacked and FailedGet.
        /// </summary>
        public bool InProgress => Status == FullPackageStatuses.Downloading;

        /// <summary>
        /// Статус, показывающий, что архив с полным пакетом доставлен полностью.
        /// Дальше мы его можем только проверить, распаковать и добавить в БД.
        /// После распаковки взменяем статус на <see cref="FullPackageStatuses.Unpacked"/>
        /// после переносим в архив
        /// </summary>
        public bool Downloaded => Status == FullPackageStatuses.Downloaded || Status == FullPackageStatuses.Unpacked;

        /// <summary>
        /// ВНИМАНИЕ! Данный метод используется везде(в конструкциях) кроме расчета размера.<para/>
        /// Может ли полный пакет быть докачан
        /// </summary>
        public bool CanDownload => Status ==FullPackageStatuses.Downloading
			                        || Status == FullPackageStatuses.BadChecksum
			                        || Status == FullPackageStatuses.Downloaded
			                        || Status == FullPackageStatuses.Unpacked
									|| Status == FullPackageStatuses.FailedGet;

        /// <summary>
        /// Может ли полный пакет быть распакован.
        /// Распакован полный пакет может быть и в случае, когда в загрузке стояла его изменун. версия <para/>
        /// Распаковать заново можно до ввода в РЦОИ ЭУ. После ввода в РЦОИ полный пакет переносится из директории обработке 'packed(= распакованные)'
        /// в директорию архива полных пакетов 'archive/{сессии}'. <para/>
        /// Либо если запущен процесс импорта полного пакета
        /// </summary>
        public bool CanProcessed => (Status != FullPackageStatuses.Imported) && (Status != FullPackageStatuses.Imports);


        /// <summary>
        /// Changes Status only. LastModifydDate and the other members are left as they are.
        /// </summary>
        public void SetStatusToDownloading()
        {
			Status = FullPackageStatuses.Downloading;
        }

        /// <summary>
        /// Afterwards Downloaded is true, and CanProcessed stays true until Status becomes Imports
        /// or Imported.
        /// </summary>
        public void SetStatusToDownloaded()
        {
			Status = FullPackageStatuses.Downloaded;
        }
    }
}
