using System;
using System.Net;

namespace Evvetia.DataTransfer.HttpBindings
{
    /// <summary>
    /// Description holds the scheme prefix for building addresses.
    /// </summary>
    public enum HttpProtocol
    {
        [System.ComponentModel.Description(@"http://")]
        Http,

        [System.ComponentModel.Description(@"https://")]
        Https
    }

    /// <summary>
    /// Picks the binding implementation once; every channel from this instance shares its timeout
    /// and credentials.
    /// </summary>
    public class HttpBindings : IDisposable
    {
        private IHttpBindings _bindings;
        private readonly TimeSpan? _timeout;
        private readonly string _login;
        private readonly string _password;

        public HttpBindings(HttpBindingType bindingType, TimeSpan? timeout = null, string login = null,
            string password = null)
        {
            _timeout = timeout;
            _login = login;
            _password = password;

            // Any type other than Basic, including Transport, falls back to the secured binding.
            if (bindingType == HttpBindingType.Basic)
                _bindings = new BasicHttpBindings();
            else
                _bindings = new WsHttpBindings();
        }

        /// <summary>
        /// Создание канала связи WCF 
        /// </summary>
        /// <typeparam name="T">nameSpace где храняться публичные методы</typeparam>
        /// <param name="adress">адресс сервера</param>
        /// <param name="useProxy">использование proxy</param>
        /// <param name="proxyLogin">login prox</param>
        /// <param name="proxyPassword">пароль proxy</param>
        /// <returns>возвращает класс с public методами</returns>
        public T CreateChannel<T>(string adress, bool useProxy, string proxyLogin, string proxyPassword)
        {
            // Sets credentials on the process-wide default proxy, affecting every later web
            // request in the application, and stays set after this channel closes.
            if (useProxy)
                WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(proxyLogin, proxyPassword);

            return ContextFreeChannel.Wrap(_bindings.GetBindings<T>(adress, _timeout, _login, _password));
        }

        /// <summary>
        /// Вызывает метод Dispose
        /// </summary>
        public void Close()
        {
            // Same effect as Dispose, so either may be called; repeated calls return early or skip
            // an already closed factory.
            _bindings?.Dispose();
        }

        /// <summary>
        /// Закрывает соединение со службой
        /// </summary>
        public void Dispose()
        {
            _bindings?.Dispose();
        }
    }
}
