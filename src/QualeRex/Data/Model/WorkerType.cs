using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы сотрудников
    /// </summary>
    [Table("CertificateWorkerTypes")]
    public class WorkerType : DictionaryEnumBase
    {
    }
}
