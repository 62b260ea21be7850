using System;
using System.Collections.Generic;
using System.ServiceModel;
using FP.UrlManagement;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Contract for exam stations uploading packages: send a header first, then chunks, then signal
    /// the last chunk.
    /// </summary>
    [ServiceContract]
    public interface IRegionService
    {
        /// <summary>
        /// Проверяет соединение с сервером
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ServerConnectionState ClientCanConnect();


        /// <summary>
        /// Отправка заголовка файла для передачи. 
        /// Сервер проверяет формат передаваемого файла. В случае расхождения присваивает статус неверный структуры, если статус не null(читай описание к TransferPakageDto Status) 
        /// </summary>
        /// <param name="header">заголовок с описанием содержимого ключевых полей</param>
        /// <returns>транспортный пакет с ключом типа Guid, в котором находится список ключей сущностей, которые будут передаваться</returns>
        [OperationContract]
        HeaderRequestDto ClientSendHeader(HeaderDto header);

        /// <summary>
        /// Отправка контейнера данных. 
        /// Сервер проверяет формат передаваемого файла. Сервер проверяет размер контейнера данных. В случае расхождения присваивает статус неверный структуры, если статус не null(читай описание к TransferPakageDto Status). В результате в TransferPakageDto присваивается сысылка, которую следует использовать в дальнейшей коммуникации.
        /// </summary>
        /// <param name="package">транспортный пакет</param>
        /// <returns>пришедший транспортный пакет или транспортный пакет с новым контрольным хеш-ключом и статусом неверный структуры(Unknown)</returns>
        [OperationContract]
        TransferStatus ClientSendChunkData(TransferPakageDto package);

        /// <summary>
        /// Сигнал о завершении передачи фрагментов родительской сущности.
        /// </summary>
        /// <param name="packageId"></param>
        [OperationContract]
        void ClientSendLastChunk(Guid packageId);


        [OperationContract]
        TransferStatus DeleteFile(Guid dataId);


        /// <summary>
        /// Returns the keys of the items still to be sent by the given station.
        /// </summary>
        [OperationContract]
        Guid[] GetItemsToSend(Guid stationId);

        [OperationContract]
        IEnumerable<FileTransferGeneration> GetFileGeneration(Guid stationId, IEnumerable<FileTransferGeneration> request);

        /// <summary>
        /// Отправляет на сервер состояние станции(собрана\не собрана) по логике старого сервиса
        /// </summary>
        ///<param name="stationId">ИД станции</param>
        ///<param name="examDate">Дата экзамена</param>
        ///<param name="isComplite">Имеет ли станция все предметы на сегодня</param>
        [OperationContract]
        DateTime? SendClientCompleteState(Guid stationId, DateTime examDate, bool isComplite);

        /// <summary>
        /// Получает значение приходили ли предметы до полуночи с сервера
        /// </summary>
        /// <param name="stationId">ИД станции</param>
        /// <param name="examDate">Дата экзамена</param>
        /// <returns>Дата обновления или null, если не обновлялась</returns>
        [OperationContract]
        DateTime? GetClientCompleteState(Guid stationId, DateTime examDate);

        /// <summary>
        /// Получает время сервера
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DateTime GetServiceTime();
    }
}
