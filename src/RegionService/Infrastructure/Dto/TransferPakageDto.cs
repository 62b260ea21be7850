/*
 * Data contract for one uploaded piece of a file: its bytes, a data id, the file's transfer key,
 * the start offset, a result status and an optional chunk time. TransferStatus lists the possible
 * outcomes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class TransferPakageDto
    {
        /// <summary>
        /// The bytes placed at StartPosition in the file identified by TransferKey.
        /// </summary>
        [DataMember]
        public byte[] TransferData { get; set; }

        [DataMember]
        public Guid DataId { get; set; }

        /// <summary>
        /// Ключ переданного файла
        /// </summary>
        [DataMember]
        public Guid TransferKey { get; set; }

        /// <summary>
        /// Начальная позиция частирезултата в потоке
        /// </summary>
        [DataMember]
        public int StartPosition { get; set; }

        /// <summary>
        /// статус загрузки пакета
        /// </summary>
        [DataMember]
        public TransferStatus TransferStatus { get; set; }

        [DataMember]
        public DateTime? ChunkDate { get; set; }
    }

    /// <summary>
    /// Status of a received package; each value except Success has a Russian description for
    /// display.
    /// </summary>
    public enum TransferStatus
    {
        [Description("Передано")] Done = 0,
        [Description("Ошибка при сохранении")] Error = 1,
        [Description("Заголовок файла не найден")] HeaderNotFound = 2,
        /// <summary>
        /// An alias with the same value 0 as Done, so the two compare equal and cannot be told
        /// apart.
        /// </summary>
        Success = Done
    }
}
