/*
 * Transfer record for one file: its hash, transfer key, save and file-system states, change time
 * and two comments. Two records are equal when hash and key match.
 */
using System;

namespace RegionService.Infrastructure.Enums
{
    [Serializable]
    public class FileTransferGeneration
    {
        public string Hash { get; set; }
        public FileTransferStatus SaveItemState { get; set; }
        public FileSystemStatus SystemStatus { get; set; }
        public Guid TransferKey { get; set; }
        public DateTime LastChange { get; set; }
        public string CommentRcoi { get; set; }
        public string CommentPpe { get; set; }

        public override bool Equals(object obj) => obj is FileTransferGeneration other && Equals(other);

        /// <summary>
        /// Ignores every other field, so in a HashSet or dictionary two records with the same hash
        /// and key count as one, whatever their states.
        /// </summary>
        protected bool Equals(FileTransferGeneration other) => string.Equals(Hash, other.Hash) && TransferKey.Equals(other.TransferKey);

        /// <summary>
        /// Combines the two equality fields by multiplying by 397 and XOR, and treats a null Hash
        /// as 0.
        /// </summary>
        public override int GetHashCode() => (Hash != null ? Hash.GetHashCode() : 0) * 397 ^ TransferKey.GetHashCode();
    }
}
