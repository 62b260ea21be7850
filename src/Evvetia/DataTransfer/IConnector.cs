/*
 * Contract for handing out a ConnectionProxy built from optional settings and timeout, and for
 * closing it.
 */
using System;

namespace Evvetia.DataTransfer
{
    public interface IConnector<T, U> where U : class
    {
        ConnectionProxy<T> Connector(
            bool initDefaultAddress = true,
            U settings = null,
            TimeSpan? _timeout = null);

        void Close(ConnectionProxy<T> proxy);
    }
}
