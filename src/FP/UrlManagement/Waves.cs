/*
 * Lists the exam stages a portal address can be chosen for. The numeric values are the wave digits
 * in resource lines, and FirstWave is an alias of Main.
 */
using System.ComponentModel;
using Evvetia.Common.Helpers;

namespace FP.UrlManagement
{
    public enum Waves
    {
        [Custom("")]
        [Description("Выберите этап...")]
        None = 0,
        [Custom("https://test-storage-ppe.exam-portal.example")]
        [Description("Апробации")]
        Main = 2,
        FirstWave = Main,
        [Custom("https://storage-ppe.exam-portal.example")]
        [Description("Экзамены")]
        AfterMain = 3,
        [Custom("")]
        [Description("Другой")]
        User = 7,
    }
}
