using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using CommonServiceLocator;

namespace Evvetia.Common.AutofacImpl
{
    /// <summary>
    /// Holds the application's one Autofac container. Registrations come from the OnInit handlers,
    /// which run each time Init builds the container.
    /// </summary>
    public static class AutofacBuilder
    {
        private static IContainer _container;

        /// <summary>
        /// Raised by Init with the builder, before the container is built.
        /// </summary>
        public static event Action<ContainerBuilder> OnInit;

        /// <summary>
        /// Builds the container from the OnInit handlers and makes it the CommonServiceLocator provider.
        /// </summary>
        public static void Init()
        {
            var builder = new ContainerBuilder();
            OnInit?.Invoke(builder);
            var container = builder.Build();
            _container = container;
            var locator = new AutofacServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Resolves T; null when T is not registered or the container is not built yet.
        /// </summary>
        public static T Get<T>() where T : class
        {
            return _container?.ResolveOptional<T>();
        }

        /// <summary>
        /// Resolves T passing each entry as a named constructor parameter; null when T is not registered.
        /// </summary>
        public static T Get<T>(IDictionary<string, object> parameters) where T : class
        {
            Parameter[] named = parameters?.Select(p => (Parameter)new NamedParameter(p.Key, p.Value)).ToArray() ?? new Parameter[0];
            return _container?.ResolveOptional<T>(named);
        }
    }
}
