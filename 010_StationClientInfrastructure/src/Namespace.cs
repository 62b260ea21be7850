// ActsUploadPresenter imports this namespace (as Infrastructure) but uses nothing from it. Configurator
// and Registrations declare it too; this declaration lets the using directive resolve while they are
// left out of the build.
namespace StationClient.Infrastructure
{
}
