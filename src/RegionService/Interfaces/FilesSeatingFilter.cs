/*
 * Filter for the seating queries: exam date, optional subject and station codes, package statuses
 * and a station completeness choice. Equals and GetHashCode let two separately built filters with
 * the same settings compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Evvetia.Extension;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    public enum StationCompleteType
    {
        /// <summary>
        /// All (0) is the default and leaves completeness unrestricted.
        /// </summary>
        [Description("Не задано")] All = 0,
        [Description("Да")] Complete = 1,
        [Description("Нет")] NotComplete = 2
    }

    public class FilesSeatingFilter
    {
        public DateTime ExamDate { get; set; }

        public int? SubjectCode { get; set; }

        public int? StationCode { get; set; }

        public IEnumerable<FileTransferStatus> Status { get; set; }

        public StationCompleteType StationComplete { get; set; }
        
        public override bool Equals(object obj)
        {
            var other = obj as FilesSeatingFilter;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Needs a non-null Status on this instance; the status sets are compared with
        /// IsCollectionsEquals, the other fields directly.
        /// </summary>
        protected bool Equals(FilesSeatingFilter other)
        {
            return ExamDate.Equals(other.ExamDate) && SubjectCode == other.SubjectCode
                                                   && StationCode == other.StationCode
                                                   && StationComplete == other.StationComplete
                                                   && Status?.IsCollectionsEquals(other?.Status) == true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ExamDate.GetHashCode();
                // A null SubjectCode still adds the constant 397: from h the result is h*397 ^
                // 397.
                hashCode = (hashCode * 397) ^ (SubjectCode?.GetHashCode() ?? 397);
                hashCode = (hashCode * 397) ^ StationCode.GetHashCode();
                hashCode = (hashCode * 397) ^ StationComplete.GetHashCode();

                if (Status != null)
                {
                    // Statuses enter as one string of their descriptions in enumeration order; a
                    // null Status leaves the hash as is.
                    hashCode = (hashCode * 397) ^
                               string.Join(",", Status.Select(x => x.GetDescription(", "))).GetHashCode();
                }


                return hashCode;
            }
        }
    }
}
