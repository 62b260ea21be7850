using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using FP.UrlManagement;
using Evvetia.DataTransfer;
using Evvetia.ProtocolEntities.Items;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Administration contract: folders, region codes, package statuses, notes, software
    /// registration and log retrieval.
    /// </summary>
    [ServiceContract]
    public interface IAdminService
    {
        [OperationContract]
        ServerFolderDto[] GetServerFolders(FolderType folderType);

        [OperationContract]
        ServerConnectionState ClientCanConnect();

        [OperationContract]
        bool CanWriteToFolder(string path);

        /// <summary>
        /// The Commit* operations persist a folder choice; CanWriteToFolder can be called first to
        /// check that the folder is writable.
        /// </summary>
        [OperationContract]
        void CommitFolderToDownload(string fullPath);

        [OperationContract]
        void CommitFolderToSave(string fullPath);

        [OperationContract]
        void CommitFolderToGenerateReport(string fullPath);

        /// <summary>
        /// Сохраняет код региона, для указанной волны
        /// </summary>
        /// <param name="wave"></param>
        /// <param name="regionCode"></param>
        [OperationContract]
        void CommitRegionCode(Waves? wave, int regionCode);

        /// <summary>
        /// Получает выбранную папку для скачивания
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetFolderToDownload();

        /// <summary>
        /// Получает значение, нужно ли автоматическое сохранение
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetIsAutoSave();

        /// <summary>
        /// Получает код региона
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Dictionary<Waves, int> GetRegionCode();

        /// <summary>
        /// Получает способ группирования при сохранении архива
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        BlankSaveGroupType GetSaveGroupType();

        /// <summary>
        /// Получает выбранную папку для сохранения
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetFolderToSave();

        /// <summary>
        /// Получает выбранную папку для генерации файлов
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetFolderToGenerateReport();

        /// <summary>
        /// Сохраняет новое значение способа сохранения
        /// </summary>
        /// <param name="isAutoSave"></param>
        [OperationContract]
        void CommitIsAutoSave(bool isAutoSave);
        
        /// <summary>
        /// Сохраняет новое значение способа группирования
        /// </summary>
        /// <param name="groupType"></param>
        [OperationContract]
        void CommitSaveGroupType(BlankSaveGroupType groupType);

        /// <summary>
        /// Сохранение новой волны
        /// </summary>
        /// <param name="selectedWave"></param>
        [OperationContract]
        void CommitSelectedWave(Waves selectedWave);

        /// <summary>
        /// Получает информацию об выгрузке
        /// </summary>
        /// <param name="examDate">Дата экзамена</param>
        /// <returns></returns>
        [OperationContract]
        Task<IEnumerable<UploadStaticticDto>> GetUploadStatictic(DateTime examDate);

        /// <summary>
        /// Получает адрес ФЦТОИ, для указанной волны
        /// </summary>
        /// <param name="wave"></param>
        /// <returns></returns>
        [OperationContract]
        string GetCustomFederalAdress(Waves wave);

        /// <summary>
        /// Получает значение, может ли сервис связываться с ФЦТОВ
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetCantConnectToFederal();

        /// <summary>
        /// Отправка пакета на повторное формирование
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="comment"></param>
        /// <param name="note"></param>
        [OperationContract]
        void SendToRepeat(Guid[] keys, string comment, Note note);

        /// <summary>
        /// Отправляет пакеты на полное удаление
        /// </summary>
        /// <param name="keys"></param>
        [OperationContract]
        bool SendToFatalDelete(Guid[] keys);

        /// <summary>
        /// Сохраняет адрес ФЦТОИ для волны
        /// </summary>
        /// <param name="adress"></param>
        /// <param name="wave"></param>
        [OperationContract]
        DateTime? SaveSendedAdress(string adress, Waves wave);

        /// <summary>
        /// Returns the saved address paired with the time it was saved; the time can be null.
        /// </summary>
        [OperationContract]
        Tuple<string, DateTime?> GetSendedAdress(Waves wave);

        /// <summary>
        /// Сохраняет статус пакета
        /// </summary>
        /// <param name="keys">Ключ пакета</param>
        /// <param name="status">Статус</param>
        /// <param name="comment">Причина, если пакет отправляется на повторное формирование</param>
        /// <param name="note">Заметка</param>
        /// <returns>Если отправка на повторное формирование и отправка на удаление не требуется -> true</returns>
        [OperationContract]
        bool SetStatusOnPackage(Guid[] keys, FileTransferStatus status, string comment, Note note);

        /// <summary>
        /// Сохранет комментарий от РЦОИ
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="comment"></param>
        /// <param name="note"></param>
        [OperationContract]
        bool SetRCOIComment(Guid[] keys, string comment, Note note);

        /// <summary>
        /// Сохраняет заметку
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="note"></param>
        [OperationContract]
        bool SetNote(Guid[] keys, Note note);

        /// <summary>
        /// Получает все день выгрузок на сервер
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DateTime[] GetUploadedDates();

        /// <summary>
        /// Starts a background save and returns a job key; poll CheckStatusSaveOnDiskFile with that
        /// key until it reports Done or Error. When path is null, the server chooses the folder.
        /// </summary>
        [OperationContract]
        Guid SaveOnDiskFile(Guid[] request, string path = null);

        [OperationContract]
        SaveFileInfo CheckStatusSaveOnDiskFile(Guid key);

        /// <summary>
        /// The three SendBreakCompleteState operations reset completeness by station for a date, by
        /// station and subject, or by station code and subject.
        /// </summary>
        [OperationContract]
        void SendBreakCompleteState(Guid stationId, DateTime examDate);

        [OperationContract]
        void SendBreakCompleteStateSubject(Guid stationId, DateTime examDate, int subjectCode);

        [OperationContract]
        void SendBreakCompleteStateStatoinCode(int stationCode, DateTime examDate, int subjectCode);

        /// <summary>
        /// Reports the free space available on the server.
        /// </summary>
        [OperationContract]
        IEnumerable<AvalibleSpace> GetAvaliableSpace();

        /// <summary>
        /// Получает список предметов переданных за день экзамена
        /// </summary>
        /// <param name="examDate"></param>
        /// <returns></returns>
        [OperationContract]
        List<Subject> GetUploadedSubjects(DateTime examDate);

        /// <summary>
        /// Получает заметки
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<Note> GetNotes();

        /// <summary>
        /// Сохраняет заметку
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        [OperationContract]
        Note SaveNote(Note note);

        /// <summary>
        /// Сохраняет состояние с ФЦТОВ
        /// </summary>
        /// <param name="cantConnectToFederal"></param>
        [OperationContract]
        void SaveCantConnectToFederal(bool cantConnectToFederal);

        /// <summary>
        /// Возвращает значение, есть ли дубликат у заметки
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        [OperationContract]
        bool HasDuplicate(Note note);

        /// <summary>
        /// Удаляет заметку
        /// </summary>
        /// <param name="note"></param>
        /// <param name="permamentDel"></param>
        [OperationContract]
        void DelNote(Note note, bool permamentDel);

        /// <summary>
        /// Получает сохраненный настройки сервиса
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ServiceSettingsDto GetServiceSettings();

        /// <summary>
        /// Сохраняет адрес ФЦТОВ, заданный пользователем, для указанной волны
        /// </summary>
        /// <param name="adress"></param>
        /// <param name="wave"></param>
        [OperationContract]
        void SaveCustomFederalAdress(string adress, Waves wave);

        /// <summary>
        /// Есть ли пакеты, которые не сохранились
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool ExistNotSaved();

        /// <summary>
        /// Получает версию сервиса
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string ServiceVersion();

        /// <summary>
        /// Получает файлы с логами сервиса
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Dictionary<string, byte[]> GetServiceLogFiles();

        /// <summary>
        /// Получает информацию о ПО в xml-формате.
        /// </summary>
        /// <returns>Строка в формате xml.</returns>
        [OperationContract]
        string GetSoftwaresAsXml();

        /// <summary>
        /// Получает список всех зарегистрированных ПО.
        /// </summary>
        /// <returns>Список ПО.</returns>
        [OperationContract]
        List<RegisteredSoftware> GetRegisteredSoftwares();

        /// <summary>
        /// Регистрирует ПО.
        /// </summary>
        /// <param name="res">Регистрируемое ПО.</param>
        [OperationContract]
        void RegisterSoftware(RegisteredSoftware res);

        /// <summary>
        /// Удаляет регистрацию ПО.
        /// </summary>
        /// <param name="id">ИД регистрации ПО.</param>
        [OperationContract]
        void UnregisterSoftware(int id);
    }
}
