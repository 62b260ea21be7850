/*
 * Declares the binding kinds and a contract for building a typed client channel and disposing what
 * it created.
 */
using System;
using System.ServiceModel;

namespace Evvetia.DataTransfer.HttpBindings
{
    public enum HttpBindingType
    {
        Basic, 
        Ws,
        Transport,
        Static = Basic, Dynamic = Ws
    }
    interface IHttpBindings : IDisposable
    {
        T GetBindings<T>(string adress, TimeSpan? _timeout = null,string login = null, string password = null);
    }
}
