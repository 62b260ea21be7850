using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Номера полных пакетов, из которых может печататься КИМ
    /// </summary>
    [Table("FullPackageNumbersHistory")]
    public class FullPackageNumbersHistory
    {
        /// <summary>
        /// Record of which full package a EVVETIA number may be printed from. KeyId and AuditoryCode
        /// stay null until a key or auditorium is assigned. FullPackageId is a plain int with no
        /// foreign key, so removing a package leaves these rows in place.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        public System.DateTime ExamDate { get; set; }

        /// <summary>
        /// регион
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Предмет
        /// </summary>
        public int SubjectCode { get; set; }

        public string EvvetiaNumber { get; set; }


        public int? KeyId { get; set; }

        public int? AuditoryCode { get; set; }
        /// <summary>
        /// Хэш-сумма файла дешифровки
        /// </summary>
        [StringLength(64)]
        public string ComputerUniqueHash { get; set; }

        public int FullPackageId { get; set; }


    }
}
