// Waves, UrlManager, Configurator and ActUploadSelector import this namespace but use nothing
// from it; the declaration lets those using directives resolve.
namespace Evvetia.Common.Infrastructure.Entities
{
}
