using System.ComponentModel;

namespace Evvetia.Crypto.Interfaces.Entities
{
    /// <summary>
    /// Result of checking a token with its password.
    /// </summary>
    public enum CheckTokenState
    {
        [Description("Токен не найден или повреждён")]
        NotFound,

        [Description("Пароль к токену указан неверно")]
        WrongPassword,

        /// <summary>
        /// The token opens with the password.
        /// </summary>
        [Description("Токен готов к работе")]
        Ready,

        /// <summary>
        /// The login dialog opened the token with the password and loaded it into the crypto service.
        /// </summary>
        [Description("Токен зарегистрирован")]
        Registered,

        [Description("Ввод пароля отменён")]
        Canceled
    }
}
