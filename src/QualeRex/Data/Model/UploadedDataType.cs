using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы выгружаемых данных
    /// </summary>
    [Table("UploadedDataTypes")]
    public class UploadedDataType : DictionaryEnumBase
    {
        /// <summary>
        /// Код принимающей системы
        /// </summary>
        [ForeignKey("StationTypeId")]
        public virtual StationTypes StationType { get; set; }
        /// <summary>
        /// Код тип принимающей системы
        /// </summary>
        public int StationTypeId { get; set; }
    }
}
