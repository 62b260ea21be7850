/*
 * Extension helpers on transfer and file-system states: one checks whether a status is final, and
 * two reduce a collection of states to the one value they share.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RegionService.Infrastructure.Enums
{
    public static class ItemStateExtension
    {
        /// <summary>
        /// True only for Stop and RefuseRegion.
        /// </summary>
        public static bool TerminateStatus(this FileTransferStatus status)
        {
            return status == FileTransferStatus.Stop || status == FileTransferStatus.RefuseRegion;
        }

        /// <summary>
        /// Gives the common value when every element is the same, as in {DeleteClient,
        /// DeleteClient} → DeleteClient. Mixed values or an empty input give Empty.
        /// </summary>
        public static FileSystemStatus GroupState(this IEnumerable<FileSystemStatus> childs)
        {
            var groups = childs.GroupBy(x => x);
            return groups.Count() == 1 ? groups.First().Key : FileSystemStatus.Empty;
        }

        /// <summary>
        /// Same rule for transfer statuses: {Stop, Stop} → Stop, while {Stop, RefuseRegion} or no
        /// items → Empty.
        /// </summary>
        public static FileTransferStatus GroupState(this IEnumerable<FileTransferStatus> childs)
        {
            var groups = childs.GroupBy(x => x);
            return groups.Count() == 1 ? groups.First().Key : FileTransferStatus.Empty;
        }
    }
}
