using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы выгружаемых данных
    /// </summary>
    [Table("LogUploadDataTypes")]
    public class LogUploadDataType : DictionaryEnumBase
    {
    }
}
