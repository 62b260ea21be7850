// DownloadFullPackagesPresenter imports this namespace but uses nothing from it; the declaration
// lets that using directive resolve.
namespace Evvetia.Compress.Items
{
}
