/*
 * Supplies the header colours and Russian user-facing texts for one variant of the station UI, the
 * one whose texts speak of a physically connected token of a ГЭК member and of the federal portal.
 * Every member is an expression-bodied property returning a fixed value, so the class holds no
 * state; OgeUIManager implements the same members with its own values.
 */
using System.Drawing;

namespace StationClient.Core.UIManagers
{
    /// <inheritdoc cref="IUIManager"/>
    public class EgeUIManager : IUIManager
    {
        /// <summary>
        /// A transparent header background lets the surrounding form colour show through, with
        /// black header text.
        /// </summary>
        public Color HeaderBackground => Color.Transparent;
        public Color HeaderForeColor => Color.Black;
        public string SettingViewFpConnectionLabel => "Подключение к федеральному порталу";

        /// <summary>
        /// Confirmation prompt shown before the Регион, ППЭ and Этап fields are reopened: it warns
        /// that their token confirmation is revoked and explains the Да and Нет answers; the
        /// leading spaces indent the first line.
        /// </summary>
        public string ChangeRegionWarningText =>
            "     Внимание! Поля «Регион», «ППЭ» и «Этап» будут открыты для редактирования и отмечены как неподтвержденные токеном члена ГЭК, возможность использования части функция ограничена. \r\nДля повторного подтверждения данных полей потребуется выполнить авторизацию с помощью токена члена ГЭК. Продолжить?\r\nНажмите «Да» для открытия доступа на изменение полей «Регион», «ППЭ» и «Этап», подтверждение данных будет отменено. \r\nНажмите «Нет» для отказа от редактирования полей «Регион», «ППЭ» и «Этап».";

        /// <summary>
        /// This text and the next four are word for word the same as in OgeUIManager; each class
        /// keeps its own copy, so an edit here does not reach the other.
        /// </summary>
        public string SettingViewNotAuthorizedInfoText =>
            "После ввода сведений о станции авторизации необходимо выполнить подтверждение настроек авторизацией на портале. До подтверждения настроек функции станции авторизации по взаимодействию с порталом и РЦОИ ограничены.";

        public string SettingViewInfoText =>
            "Настройки станции авторизации подтверждены. В случае изменения региона, кода ППЭ и выбранного этапа потребуется повторное подтверждение настроек путем авторизации на портале.";

        public string SettingViewReserveInfoText =>
            "Настройки станции авторизации подтверждены. В случае изменения региона, кода ППЭ и выбранного этапа потребуется повторное подтверждение настроек путем авторизации на портале.\nНа резервной станции авторизации часть функций по взаимодействию с федеральным порталом и РЦОИ ограничена, при необходимости используйте основную станцию авторизации или снимите признак резерва на текущей станции.";

        public string Dbo2ViewSuccessMsg =>
            "Для проведения экзамена напечатайте достаточное количество дополнительных бланков ответов №2.";

        public string Dbo2ViewReserveMsg =>
            "Печать дополнительных бланков ответов на резервной станции авторизации не предусмотрена, используйте основную станцию авторизации или снимите признак резерва на текущей станции.";

        /// <summary>
        /// This message and the next two tell the user to confirm station data by federal portal
        /// authorization with the ГЭК member's token before printing extra blanks, sending acts and
        /// journals, or getting packages.
        /// </summary>
        public string Dbo2ViewRequestConfirmationMsg =>
            "Для печати дополнительных бланков ответов необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.";

        public string ActsUploadViewNotAuthorizedMsg =>
            "Для передачи статусов, актов и журналов необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.";

        public string DownloadFullPackagesViewNotAuthorizedMsg =>
            "Для получения интернет-пакетов с ЭМ необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.";

        public string TokenConnect => "Токен подключен";
        public string TokenDisconnect => "Токен не подключен";

        public string KeyUploadShortTitle => "Пароль доступа к токену члена ГЭК:";

        /// <summary>
        /// Instruction block built from adjacent literals joined at compile time; it first asks the
        /// user to connect the token and wait until the password field unlocks, then explains the
        /// three buttons Авторизация, Основной ключ and Резервный ключ.
        /// </summary>
        public string KeyUploadTitle =>
            "Подключите токен члена ГЭК и дождитесь, пока он будет опознан системой: поле ввода пароля к токену члена ГЭК станет доступно." +
            "\r\n\r\nДля авторизации на федеральном портале и подтверждения настроек станции авторизации выберите дату экзамена из списка, введите пароль к токену и нажмите кнопку «Авторизация»" +
            "\r\nДля получения ключа доступа к ЭМ, размещенного на федеральном портале, выберите текущую дату экзамена из списка, введите пароль к токену и нажмите кнопку «Основной ключ»." +
            "\r\nДля запроса резервного ключа доступа к ЭМ выберите текущую дату экзамена из списка, введите пароль к токену и нажмите кнопку «Резервный ключ».";

        public string ReserveListeningKeyText => "Использование новой резервной станции для прослушивания задания по аудированию";
        public string FederalPortalText => "федеральный портал";
    }
}
