using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Статусы сертификатов
    /// </summary>
    [Table("CertificateStatuses")]
    public class CertificateStatuses : DictionaryEnumBase
    {
    }
}
