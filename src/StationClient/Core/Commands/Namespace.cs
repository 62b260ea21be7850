// KeyLoaderPresenter imports this namespace but uses nothing from it; the declaration lets the
// using directive resolve.
namespace StationClient.Core.Commands
{
}
