using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Contract for seating reports built from FilesSeatingFilter.
    /// </summary>
    [ServiceContract]
    public interface ISeatingService
    {
        /// <summary>
        /// Получает даты экзаменов
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Task<RegionSeatingDate[]> GetRegionSeatingDate();

        /// <summary>
        /// Получает информацию об рассадке по указанному фильтру
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [OperationContract]
        Task<IEnumerable<SeatingFileInfo>> GetSeating(FilesSeatingFilter filter);

        /// <summary>
        /// Takes the same filter as GetSeating but is limited to downloaded packages.
        /// </summary>
        [OperationContract]
        Task<IEnumerable<SeatingFileInfo>> GetDownLoadedPackages(FilesSeatingFilter filter);

        /// <summary>
        /// Подробная информация по файлам экзамена
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Task<SeatingFileInfoDetail[]> GetDetailInfo(DateTime examDate, SeatingFileInfo fileInfo);

        /// <summary>
        /// Null when no seating date is available.
        /// </summary>
        [OperationContract]
        DateTime? GetLastSeatingDate();
    }
}
