using System;

using Db4objects.Db4o.Config.Attributes;

namespace StationClient.Core.DatabaseEntities
{
    /// <summary>
    /// Информация при запрос документтов на Федеральном сервисе
    /// </summary>
    public class FederalPackageRequest
    {
        /// <summary>
        /// Key and LastSended are fixed here. Only LastConfirm can change later, and null means
        /// there is no confirmation date yet.
        /// </summary>
        public FederalPackageRequest(Guid key, DateTime lastSended, DateTime? lastConfirm)
        {
            Key = key;
            LastSended = lastSended;
            LastConfirm = lastConfirm;
        }

        /// <summary>Ключ запроса</summary>
        [Indexed] public Guid Key { get; }

        /// <summary>Дата последней отправки запроса</summary>
        [Indexed] public DateTime LastSended { get; }

        /// <summary>
        /// Дата подтверждения получения запроса
        /// </summary>
        [Indexed] public DateTime? LastConfirm { get; set; }
    }
}
