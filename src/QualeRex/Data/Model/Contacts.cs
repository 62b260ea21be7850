using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Контакты
    /// </summary>
    [Table("Contacts")]
    public class Contacts
    {
        /// <summary>
        /// Contact details of a station's IT support and station head. One row refers to both a
        /// region and a station by foreign key, and nothing here ties the station to that region.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// Регион
        /// </summary>
        [ForeignKey("RegionCode")]
        public virtual Regions Region { get; set; }
        /// <summary>
        /// Код региона
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// ПЭ
        /// </summary>
        [ForeignKey("StationId")]
        public virtual Stations Station { get; set; }
        /// <summary>
        /// Код пункта проведения экзамена
        /// </summary>
        public int StationId { get; set; }

        /// <summary>
        /// ФИО ИТ сотрудника
        /// </summary>
        [StringLength(1000)]
        public string TechSupportFullName { get; set; }

        /// <summary>
        /// Телефон ИТ сотрудника
        /// </summary>
        [StringLength(255)]
        public string TechSupportPhone { get; set; }

        /// <summary>
        /// Почта ИТ сотрудника
        /// </summary>
        [StringLength(255)]
        public string TechSupportEmail { get; set; }

        /// <summary>
        /// ФИО начальника ПЭ
        /// </summary>
        [StringLength(1000)]
        public string HeadFullName { get; set; }

        /// <summary>
        /// Телефон начальника ПЭ
        /// </summary>
        [StringLength(255)]
        public string HeadFullPhone { get; set; }
    }
}
