/*
 * Records a file's transfer status by hash, along with its last change time and an optional
 * download start time.
 */
using System;
using RegionService.Infrastructure.Enums;

namespace RegionService.Infrastructure.Dto
{
    public class FileTransferToPpeStatusDto
    {
        public string Hash { get; set; }
        public DateTime ChangeDate { get; set; }
        public DateTime? PpeStartDownload { get; set; }
        public TransferFileToPpeStatus Status { get; set; }
    }
}
