// Imported by DownloadEmPresenter; no type of these namespaces is used.
namespace Scheduler.Core.Connectors
{
}

namespace Scheduler.Core.Core.Connectors
{
}

namespace Scheduler.Core.MVP.Views.Schedules
{
}
