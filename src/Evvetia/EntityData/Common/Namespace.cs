// FullPackageMetadata and FullPackageNumbers import this namespace but use nothing from it; the
// declaration lets that using directive resolve.
namespace Evvetia.EntityData.Common
{
}
