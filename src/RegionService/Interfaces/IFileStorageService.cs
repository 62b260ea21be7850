using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using FP.UrlManagement;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Contract for the central file store. The async operations report their outcome as a bool.
    /// </summary>
    [ServiceContract]
    public interface IFileStorageService
    {
        /// <summary>
        /// Проверяет соединение с сервером
        /// </summary>
        [OperationContract]
        Task<CheckFileStorageDto> CheckConnection(string url);

        /// <summary>
        /// Авторизация на ФЦТОВ
        /// </summary>
        /// <param name="login">Логин</param>
        /// <param name="password">пароль</param>
        [OperationContract]
        Task<AuthorizeState> Authorize(string login, string password);
        
        /// <summary>
        /// Проверяет авторизацию на сервере
        /// </summary>
        [OperationContract]
        Task<bool> IsAuthorized();

        /// <summary>
        /// Проверяет сохранен ли пароль и логин
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool IsLoginSaved();
        
        /// <summary>
        /// Получает адрес ФЦТОВ, для указанной волны
        /// </summary>
        /// <param name="wave"></param>
        /// <returns></returns>
        [OperationContract]
        string GetFileStorageUrl(Waves wave);
        
        /// <summary>
        /// Сохраняет адрес ФЦТОВ, для указанной волны
        /// </summary>
        /// <param name="url"></param>
        /// <param name="wave"></param>
        [OperationContract]
        void SaveFileStorageUrl(string url, Waves wave);
        
        /// <summary>
        /// Отмена пакетов о внесении в БНК на ФЦТОВ
        /// </summary>
        /// <param name="transferKeys">Идентификаторы пакетов на ФЦТОВ</param>
        /// <param name="commentRcoi">Комментарий получателя о причине отмены</param>
        [OperationContract]
        Task<bool> AbortBnk(Guid[] transferKeys, string commentRcoi);
        
        /// <summary>
        /// Установка комментария РЦОИ
        /// </summary>
        /// <param name="transferKeys">Идентификаторы хранилища</param>
        /// <param name="commentRcoi">Комментарий</param>
        [OperationContract]
        Task<bool> SetComment(Guid[] transferKeys, string commentRcoi);

        /// <summary>
        /// Повторное перемещение пакетов 
        /// </summary>
        /// <param name="items"></param>
        /// <param name="comment"></param>
        [OperationContract]
        Task<bool> RepeatSend(UploadStaticticDto[] items, string comment);

        /// <summary>
        /// Сохранение пакетов о внесении в БНК на ФЦТОВ в БД ФЦТОВ
        /// </summary>
        /// <param name="transferKeys">Ключи пакетов</param>
        [OperationContract]
        Task<bool> SaveBnk(Guid[] transferKeys);

        /// <summary>
        /// Получает свободное место на диске
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        [OperationContract]
        bool GetFreeSpace(ServerFileDto[] files);

        /// <summary>
        /// Удаляет файлы
        /// </summary>
        /// <param name="files"></param>
        /// <param name="stations"></param>
        [OperationContract]
        Task<bool> DeleteFiles(string files, IEnumerable<int> stations);

        /// <summary>
        /// Удаляет файлы, находящиеся в хранилище о внесении в БНК
        /// </summary>
        /// <param name="transferKeys">Идентификаторы пакетов</param>
        [OperationContract]
        Task<bool> DeleteBnkFiles(IEnumerable<Guid> transferKeys);

        /// <summary>
        /// Обновление пакетов
        /// </summary>
        /// <param name="createDate">Дата создания пакетов</param>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<HeaderTransferFileDto> RefreshFiles(DateTime createDate);

        /// <summary>
        /// Подтверждение получения пакетов
        /// </summary>
        /// <param name="transferKeys">Ключи пакетов</param>
        /// <param name="comment">Комментарий РЦОИ</param>
        [OperationContract]
        Task<bool> Confirm(Guid[] transferKeys, string comment);

        /// <summary>
        /// Проверяет доступность хранилища
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        AuthorizeState FileStorageAvailable();

        /// <summary>
        /// Проверяет устарел ли пакет
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [OperationContract]
        Task<bool> IsFileObsolete(UploadStaticticDto item);
    }
}
