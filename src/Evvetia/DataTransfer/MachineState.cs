/*
 * Status enums whose Description attributes hold display texts, several with alias names sharing
 * one value. Comparisons treat an alias and its target as the same state.
 */
using System.ComponentModel;

namespace Evvetia.DataTransfer
{
    public enum ServerConnectionState
    {
        /// <summary>
        /// Descriptions are the user-facing status texts.
        /// </summary>
        [Description("-")]
        None,
        [Description("Хранилище бланков не задано")]
        StorageNotset,

        [Description("Устанавливаем соединение")]
        StartConnect,
        /// <summary>
        /// All equal StartConnect (2), so ToString on that value may return any of these names.
        /// </summary>
        Connecting = StartConnect, Activating = StartConnect, Reconnect = StartConnect,

        [Description("Cоединение установлено")]
        Connnect,
        /// <summary>
        /// Each alias here has the value 3 and no Description of its own.
        /// </summary>
        Connected = Connnect, FullConnected = Connnect, Ok = Connnect, Ready = Connnect, Active = Connnect, Available = Connnect,
        Worked = Connnect, Tested = Connnect, SuccessfulCheckOfConnection = Connnect,
        [Description("Нет соединения")]
        Disconnect,
        /// <summary>
        /// All equal Disconnect (4).
        /// </summary>
        NoConnection = Disconnect, NotConnected = Disconnect, Disconnected = Disconnect, NotAvailable = Disconnect, CantConnectByWcfException = Disconnect,
        /// <summary>
        /// Despite its name, the text reports missing portal access rights.
        /// </summary>
        [Description("У вас нет прав доступа к порталу")]
        CertificateNotFound,
        [Description("Портал выключен")]
        Disable,
        [Description("произошла ошибка")]
        Error,
        FaultConnected = Error, BadReceived = Error
    }

    /// <summary>
    /// Holds either a token result or an upload stage, never both at once.
    /// </summary>
    public enum StateAutorization
    {
        [Description("Токен найден")]
        Container,
        /// <summary>
        /// Covers both a missing token and a wrong password.
        /// </summary>
        [Description("Токен не найден или указан неверный пароль")]
        NullContainer,
        [Description("Передача данных завершена")]
        UploadEnd,
        [Description("Передача данных запущена")]
        UploadStart,
        [Description("Передача данных остановлена")]
        UploadStop
    }

    public enum ServiceState
    {
        /// <summary>
        /// Value 0 here but 1 in ServerConnectionState, so casting between the enums does not keep
        /// this state.
        /// </summary>
        [Description("Хранилище бланков не задано")]
        StorageNotset,
        [Description("Сервис работает")]
        Ok
    }

    /// <summary>
    /// Short error codes, separate from the status enums.
    /// </summary>
    public enum ErrorState
    {
        None,
        Disconnect,
        CertNotFound,
        /// <summary>
        /// Default is None (0), Error is Disconnect (1), Warning is CertNotFound (2).
        /// </summary>
        Default = None, Error = Disconnect, Warning = CertNotFound
    }
}
