using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы станций: a row per StationType value, its Id being the value.
    /// </summary>
    [Table("StationTypes")]
    public class StationTypes : DictionaryEnumBase
    {
    }
}
