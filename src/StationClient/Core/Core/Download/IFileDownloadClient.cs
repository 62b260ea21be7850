using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;

using StationClient.Core.DatabaseEntities;

using Evvetia.Common.Infrastructure.Enums.FederalCommon;

using RegionService.Infrastructure.Dto;

using System;

using Evvetia.DataTransfer;

namespace StationClient.Core.Core.Download
{
    /// <summary>Интерфейс действий к Федеральному порталу для скачивания всех документов</summary>
    public interface IFileDownloadClient
    {
        /// <summary>
        /// Carries only one state value, so a handler that needs the previous state must track it
        /// itself.
        /// </summary>
        event Action<ServerConnectionState> OnConnectionStateChange;

        /// <summary>Получить фрагмент скачиваемого ZIP файла с Выгрузкой</summary>
        /// <param name="argument">Выгрузка</param>
        /// <param name="lastDownloadedChunk">Запрашиваемы фрагмент (если значение меньше нуля, пакет считается полностью скаченным)</param>
        /// <returns>Фрагмент файла и его состояние</returns>
        TransferChunkDto GetFileChunk(FullPackageArgument argument, long lastDownloadedChunk);

        /// <summary>Сменить статус Выгрузки на Федеральном портале</summary>
        /// <param name="argument">Выгрузка для операции</param>
        /// <param name="status">Новый статус Выгрузки</param>
        FullPackageResult ChangeStatus(FullPackageArgument argument, FullPackageStatuses status);

        /// <summary>Получить список Выгрузок</summary>
        /// <param name="fullPackageArgument">Выгрузка</param>
        FullPackagesResult<FullPackageDto[]>[] GetFullPackageDto(FullPackageArgument fullPackageArgument);

        /// <summary>Проверить связь</summary>
        /// <returns>Состояние связи</returns>
        ServerConnectionState ClientCanConnect();

        /// <summary>
        /// A read-only state value. ClientCanConnect is the member documented as checking the link.
        /// </summary>
        ServerConnectionState EmConnection { get; }
    }
}
