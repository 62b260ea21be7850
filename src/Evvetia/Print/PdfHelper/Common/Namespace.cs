// ActUploadSelector imports this namespace but uses nothing from it; the declaration lets
// that using directive resolve.
namespace Evvetia.Print.PdfHelper.Common
{
}
