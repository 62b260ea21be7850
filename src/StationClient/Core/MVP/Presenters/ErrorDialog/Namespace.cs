// BlankUploadPresenter imports this namespace but uses nothing from it (its ErrorWindowPresenter is
// Evvetia.Common.MVP.Presenters'); the declaration lets that using directive resolve.
namespace StationClient.Core.MVP.Presenters.ErrorDialog
{
}
