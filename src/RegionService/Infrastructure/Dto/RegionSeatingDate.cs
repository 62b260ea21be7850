/*
 * Exam date with its subject codes. Equality compares the date and the subjects, and the hash
 * ignores the order of the subjects.
 */
using System;
using System.Linq;
using Evvetia.Extension;

namespace RegionService.Infrastructure.Dto
{
    public class RegionSeatingDate
    {
        public DateTime ExamDate { get; set; }

        public int[] Subjects { get; set; }

        /// <summary>
        /// Returns false for null or for any other type.
        /// </summary>
        public override bool Equals(object obj) => obj is RegionSeatingDate d && Equals(d);

        /// <summary>
        /// Two null Subjects are equal, as they hash the same.
        /// </summary>
        protected bool Equals(RegionSeatingDate other) =>
            ExamDate.Equals(other.ExamDate) && (Subjects == other.Subjects || Subjects?.IsCollectionsEquals(other.Subjects) == true);

        /// <summary>
        /// Hashes the sorted subjects joined by commas, so {3,1} and {1,3} both hash the string
        /// "1,3". Null Subjects contribute 0.
        /// </summary>
        public override int GetHashCode() =>
            ExamDate.GetHashCode() * 397 ^
            (Subjects != null ? string.Join(",", Subjects.OrderBy(x => x)).GetHashCode() : 0);
    }
}
