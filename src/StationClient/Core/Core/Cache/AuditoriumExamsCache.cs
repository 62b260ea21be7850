using System;
using System.Collections.Generic;
using System.Linq;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core.Cache
{
    /// <summary>
    /// Seating cache. The qualerex is queried first. The local database keeps the last
    /// non-empty federal result for each region, station and exam date.
    /// </summary>
    public class AuditoriumExamsCache
    {
        private readonly IQualeRexManager _qualeRexManager;
        private readonly IDatasourceService _datasourceService;
        private readonly ILogger _logger;

        public AuditoriumExamsCache(IQualeRexManager qualeRexManager, IDatasourceService datasourceService, ILogger logger)
        {
            _qualeRexManager = qualeRexManager;
            _datasourceService = datasourceService;
            _logger = logger;
            _qualeRexManager = qualeRexManager;
        }

        /// <summary>
        /// The mapping is lazy: nothing is converted until the caller enumerates the result, which
        /// it does once, through ToList.
        /// </summary>
        private IEnumerable<AuditoriumExam> Map(IEnumerable<AuditoriumExamsDto> source)
        {
            foreach (var exam in source)
            {
                yield return AutoMapper.Mapper.Map<AuditoriumExam>(exam);
            }
        }

        /// <summary>
        /// Получить информацию о рассадке участников экзамена.
        /// Первоначально информация будет получена из федерального сервиса.
        /// В случае неудачной попытки получения данных из федерального сервиса информация будет получена из локальной базы
        /// </summary>
        /// <param name="regionCode">Код региона</param>
        /// <param name="stationCode">Код ППЭ</param>
        /// <param name="examDate">Дата экзамена</param>
        /// <returns></returns>
        public List<AuditoriumExam> GetAuditoriumExams(int regionCode, int stationCode, DateTime examDate)
        {
            try
            {
                var result = _qualeRexManager.Execute<ClientConnectors.ServiceInterfaces.ICommonService, AuditoriumExamsDto[]>
                (
                    x => x.GetAuditoriumExams(regionCode, stationCode, examDate)
                );

                // Only entries with IsPreparation equal to 0 are returned or cached. Other entries
                // never reach the local database.
                var examsWithMaterials = result.Where(a => a.IsPreparation == 0);

                // An empty filtered result counts as no data. The stored copy is returned and left
                // as it is, so an empty federal answer never overwrites the local rows.
                var auditoriumExams = Map(examsWithMaterials).ToList();
                //если не загружено участников
                if (!auditoriumExams.Any())
                    return LoadFromLocalDb(regionCode, stationCode, examDate);

                // Save logs and swallows its own errors, so the federal data is still returned
                // when caching fails.
                Save(regionCode, stationCode, examDate, auditoriumExams);
                _logger.Info("Загружена информация по рассадке: регион {0}, ППЭ {1}, дата экзамена {2:dd.MM.yyyy}", regionCode, stationCode, examDate);
                return auditoriumExams;
            }
            catch (Exception ex)
            {
                // Any failure falls back to local data, including a null result from Execute,
                // which makes Where throw. The caller sees an exception only if the local read
                // also fails.
                _logger.Error($"Ошибка загрузки информация по рассадке: регион {regionCode}, ППЭ {stationCode}, дата экзамена {examDate:dd.MM.yyyy}", ex);
                return LoadFromLocalDb(regionCode, stationCode, examDate);
            }
        }

        //Сохранить информацию о рассадке участников в локальную базу
        private void Save(int regionCode, int stationCode, DateTime examDate, List<AuditoriumExam> auditoriumExams)
        {
            try
            {
                // Stored rows with the same key are deleted before the new set is written, so the
                // set is replaced rather than merged.
                var existsAuditoriumExams = LoadFromLocalDb(regionCode, stationCode, examDate);

                foreach (var existsAuditoriumExam in existsAuditoriumExams)
                {
                    _datasourceService.Delete(existsAuditoriumExam);
                }

                _datasourceService.SaveCollection(auditoriumExams);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }

        /// <summary>
        /// ExamDate must be equal to the given value, time of day included.
        /// </summary>
        private List<AuditoriumExam> LoadFromLocalDb(int regionCode, int stationCode, DateTime examDate)
        {
            return _datasourceService.GetAll<AuditoriumExam>(a => a.RegionCode == regionCode && a.StationCode == stationCode && a.ExamDate == examDate).ToList();
        }
        /// <summary>
        /// Очистить кэш
        /// </summary>
        public void Clear() => _datasourceService.Remove<AuditoriumExam>(a => true);
    }
}
