// ActsUploadPresenter imports this namespace (as View.Dialogs) but uses nothing from it; the
// declaration lets that using directive resolve.
namespace StationClient.Core.View.Dialogs
{
}
