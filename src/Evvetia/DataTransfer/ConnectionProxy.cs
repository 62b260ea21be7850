/*
 * Pairs a created service channel (Connector) and a Guid with the HttpBindings that produced it.
 * Close shuts that factory down and ignores any errors. Proxies are equal and hash alike by
 * bindings instance and Id.
 */
using System;
using Evvetia.DataTransfer.HttpBindings;

namespace Evvetia.DataTransfer
{
    /// <summary>
    /// Pairs an open channel with an id of its own; owns the bindings and closes them in
    /// Close.
    /// </summary>
    public class ConnectionProxy<T>
    {
        public ConnectionProxy(HttpBindings.HttpBindings bindings)
        {
            _bindings = bindings;
        }

        private readonly HttpBindings.HttpBindings _bindings;

        public T Connector { get; set; }

        public Guid Id { get; set; }

        public void Close()
        {
            try
            {
                // Both calls reach the inner factory's Dispose. After a normal close its state is
                // Closed, so the second call does nothing.
                _bindings.Close();
                _bindings.Dispose();
            }
            catch
            {
                //ignored
            }
        }

        public override bool Equals(object obj)
        {
            return obj is ConnectionProxy<T> other && Equals(other);
        }

        protected bool Equals(ConnectionProxy<T> other)
        {
            // Connector is left out. HttpBindings does not override Equals, so bindings match only
            // by reference.
            return Equals(_bindings, other._bindings) && Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((_bindings != null ? _bindings.GetHashCode() : 0) * 397) ^ Id.GetHashCode();
            }
        }
    }
}
