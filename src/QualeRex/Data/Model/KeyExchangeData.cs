using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Key exchange record for one auditory, one computer and one subject under one key.
    /// </summary>
    [Table(nameof(KeyExchangeData))]
    public class KeyExchangeData : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        /// <summary>
        /// KeyId is not nullable, so every exchange row must reference an existing Keys row.
        /// </summary>
        public int KeyId { get; set; }
        [ForeignKey(nameof(KeyId))]
        public virtual Keys Keys { get; set; }

        /// <summary>
        /// Код аудитории
        /// </summary>
        public int AuditoryCode { get; set; }

        /// <summary>
        /// Hash компьютера
        /// </summary>
        [StringLength(64)]
        public string ComputerUniqueHash { get; set; }

        /// <summary>
        /// Количество выпускников.
        /// </summary>
        public int ParticipantCount { get; set; }

        /// <summary>
        /// В аудитории резервной станции? 
        /// </summary>
        public bool IsReserveStation { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }
    }
}
