// Stand-in for db4o (Db4objects.Db4o.TA, the db4o object database): the transparent activation item. Not the
// real library.
using Db4objects.Db4o.Config;

namespace Db4objects.Db4o.TA
{
    /// <summary>
    /// Turns on transparent activation. The stand-in always hands back fully loaded objects.
    /// </summary>
    public class TransparentActivationSupport : IConfigurationItem
    {
    }
}
