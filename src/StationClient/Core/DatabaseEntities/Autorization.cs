/*
 * Cached authorization result stored as a data contract: whether authorization passed and which
 * kind of request it answered.
 */
using Db4objects.Db4o.Config.Attributes;
using JetBrains.Annotations;
using StationClient.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace StationClient.Core.DatabaseEntities
{
    /// <summary>
    /// Кэширование информации об авторизации
    /// </summary>
    [DataContract]
    public class Autorization
    {
        /// <summary>
        /// Both values are set only here; the private setters keep other code from changing them
        /// afterwards.
        /// </summary>
        public Autorization(bool isAuthorizated, AutorizationType type)
        {
            IsAuthorizated = isAuthorizated;
            Type = type;
        }

        /// <summary>
        /// Пройдена ли авторизация
        /// </summary>
        [DataMember, Indexed, CanBeNull] public bool IsAuthorizated { get; private set; }

        /// <summary>
        /// Тип запроса
        /// </summary>
        [DataMember, Indexed, CanBeNull] public AutorizationType Type { get; private set; }
    }

    /// <summary>
    /// Values start at 1, so a zero value is none of the named request types.
    /// </summary>
    [Serializable]
    public enum AutorizationType
    {
        [Description("Запрос на авторизацию")]
        [EnumMember]
        JustAutorization = 1,
        [Description("Запрос на получение основного ключа")]
        [EnumMember]
        AuthForMainKey = 2,
        [Description("Запрос на получение резервного ключа")]
        [EnumMember]
        AuthForReserveKey = 3
    }
}
