using System.Linq;
using System.Reflection;
using Autofac;

namespace Evvetia.Common.AutofacImpl
{
    /// <summary>
    /// Registers the classes of an assembly by the marker interfaces they implement.
    /// </summary>
    public static class AutoRegistryExtensions
    {
        /// <summary>
        /// IAutoRegystry registers the class as itself, IAutoRegystrySingle as itself with one shared
        /// instance, each IAutoRegystry&lt;T&gt; as T. Abstract classes are skipped.
        /// </summary>
        public static void AutoRegistry(this ContainerBuilder builder, Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                if (typeof(IAutoRegystrySingle).IsAssignableFrom(type))
                {
                    builder.RegisterType(type).AsSelf().SingleInstance();
                }
                if (typeof(IAutoRegystry).IsAssignableFrom(type))
                {
                    builder.RegisterType(type).AsSelf();
                }
                foreach (var service in type.GetInterfaces()
                             .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAutoRegystry<>))
                             .Select(i => i.GetGenericArguments()[0]))
                {
                    builder.RegisterType(type).As(service);
                }
            }
        }
    }
}
