/*
 * Adapts an Autofac component context to the CommonServiceLocator base class, which routes its
 * public GetInstance and GetAllInstances calls to the two overrides here. The context is required
 * at construction and every lookup resolves from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CommonServiceLocator;

namespace Evvetia.Common.AutofacImpl
{
    /// <summary>
    /// CommonServiceLocator over an Autofac container, so ServiceLocator.Current resolves from it.
    /// </summary>
    internal class AutofacServiceLocator : ServiceLocatorImplBase
    {
        private readonly IComponentContext _context;

        public AutofacServiceLocator(IComponentContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key asks for the unnamed registration. Any other key selects the registration
            // named by it.
            return key == null ? _context.Resolve(serviceType) : _context.ResolveNamed(key, serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            // Autofac answers a request for IEnumerable<T> with every registration of T, or an
            // empty sequence when there is none. So a missing service gives an empty result here
            // rather than an exception.
            return ((IEnumerable)_context.Resolve(enumerableType)).Cast<object>();
        }
    }
}
