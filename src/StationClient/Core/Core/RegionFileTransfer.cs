/*
 * Wraps calls to a region service connector for sending a file transfer in steps: header, chunks
 * and last chunk, plus deletion and the query for pending items. Each call takes the connector as
 * an argument, so the class keeps only the logger and the data source. Successful sends raise
 * OnCallBack with the matching DataTransferCommand. Exceptions are logged and become
 * TransferStatus.Error, a null or empty result, or nothing, depending on which private wrapper
 * runs the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;
using RegionService.Interfaces;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core
{
    public class RegionFileTransfer : IRegionFileTransfer
    {
        private readonly ILogger _logger;
        private readonly IDatasourceService _dataSource;

        /// <summary>
        /// Create instance <see cref="RegionFileTransfer"/>
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="dataSource"></param>
        public RegionFileTransfer(ILogger logger, IDatasourceService dataSource)
        {
            _logger = logger;
            _dataSource = dataSource;
        }

        public event Action<DataTransferCommand> OnCallBack;

        public event Action<DataTransferCommand, string> OnError;

        public TransferStatus SendHeader(HeaderDto header, out HeaderRequestDto request, IRegionService connector)
        {
            // Assigned first so the out parameter has a value even when the connector throws; in
            // that case callers get null together with TransferStatus.Error.
            request = null;
            try
            {
                request = connector.ClientSendHeader(header);
                // The callback is raised only after the connector call has returned, so
                // subscribers never hear about a failed header.
                if (OnCallBack != null)
                {
                    OnCallBack(DataTransferCommand.ClientSendHeader);
                }
                return TransferStatus.Success;
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
                return TransferStatus.Error;
            }
        }

        public void SendLastChunk(Guid dataId, IRegionService connector)
        {
            // Failures are logged and swallowed: the caller gets no status, and OnCallBack is not
            // raised.
            SafeExecute(() =>
                            {
                                connector.ClientSendLastChunk(dataId);
                                if (OnCallBack != null)
                                {
                                    OnCallBack(DataTransferCommand.ClientSendLastChunk);
                                }
                            });
        }

        public TransferStatus SendChunkData(TransferPakageDto dto, IRegionService connector)
        {
            // The status comes from the connector; an exception becomes TransferStatus.Error and
            // skips the callback.
            return ServiceExecute(() =>
                                      {
                                          var result = connector.ClientSendChunkData(dto);
                                          if (OnCallBack != null)
                                          {
                                              OnCallBack(DataTransferCommand.ClientSendChunk);
                                          }
                                          return result;
                                      });
        }

        public void DeleteFile(Guid dataId, IRegionService connector)
        {
            // The connector's status is dropped here, and a thrown exception is only logged.
            ServiceExecute(() => connector.DeleteFile(dataId));
        }

        public IEnumerable<FileTransferInfo> GetItemsToSend(IRegionService connector)
        {
            return SafeExecute(() =>
            {
                // Without a stored StationInfo there is no station id to ask about, so the result
                // is empty.
                var stationInfo = _dataSource.Get<StationInfo>();
                if (stationInfo != null)
                {
                    var res = connector.GetItemsToSend(stationInfo.StationId);
                    if (res != null && res.Any())
                    {
                        // Keeps only the locally stored transfer records whose Key is among the
                        // ids the server returned; for example, server ids {A, B} and local
                        // records A and C yield just A.
                        return _dataSource.GetAll<FileTransferInfo>(x => res.Contains(x.Key));
                    }
                }
                return Enumerable.Empty<FileTransferInfo>();
            }) ?? Enumerable.Empty<FileTransferInfo>();
        }

        /// <summary>
        /// Used by the sends that report a TransferStatus: any exception is logged and mapped to
        /// Error.
        /// </summary>
        private TransferStatus ServiceExecute(Func<TransferStatus> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
                return TransferStatus.Error;
            }
        }

        /// <summary>
        /// On failure returns default(T); GetItemsToSend turns that null into an empty sequence.
        /// </summary>
        private T SafeExecute<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
                return default(T);
            }
        }

        private void SafeExecute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
            }
        }
    }
}
