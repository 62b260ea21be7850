/*
 * Supplies the header colours and Russian user-facing texts for the other station UI variant, the
 * one built around a virtual ОГЭ token file loaded in the settings and a service issuing ЭМ. It
 * implements the same IUIManager members as EgeUIManager with stateless expression-bodied
 * properties, and several texts match EgeUIManager word for word.
 */
using System.Drawing;

namespace StationClient.Core.UIManagers
{
    /// <inheritdoc cref="IUIManager"/>
    public class OgeUIManager : IUIManager
    {
        /// <summary>
        /// Unlike the transparent header in EgeUIManager, this one paints an opaque RGB colour with
        /// beige text.
        /// </summary>
        public Color HeaderBackground => Color.FromArgb(84, 153, 188);
        public Color HeaderForeColor => Color.Beige;
        public string SettingViewFpConnectionLabel => "Подключение к порталу выдачи ЭМ";

        /// <summary>
        /// Before the fields are reopened, the prompt offers two routes after Да: editing Этап, or
        /// loading an ОГЭ token that carries new Регион and Код ППЭ values.
        /// </summary>
        public string ChangeRegionWarningText =>
            "Внимание! Изменение значений \"Регион\", \"Код ППЭ\" или \"Этап\" возможно после отмены подтверждения настроек станции. Для повторного подтверждения настроек потребуется выполнить авторизацию." +
            "\r\nПродолжить?" +
            "\r\nНажмите \"Да\" для открытия доступа на изменение поля \"Этап\" или загрузки токена ОГЭ с новыми значениями \"Регион\" и \"Код ППЭ\"." +
            "\r\nНажмите \"Нет\" для отказа от изменения значений \"Регион\", \"Код ППЭ\" и \"Этап\".";

        /// <summary>
        /// Same text as in EgeUIManager, as are the next four; the copies are separate, so each
        /// needs its own edit.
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
        /// This message and the next two point the user to the Авторизация и ключ section instead
        /// of to a token of a ГЭК member.
        /// </summary>
        public string Dbo2ViewRequestConfirmationMsg =>
            "Для печати дополнительных бланков ответов необходимо подтвердить сведения о ППЭ, выполнив авторизацию в разделе \"Авторизация и ключ\".";

        public string ActsUploadViewNotAuthorizedMsg =>
            "Для передачи статусов, актов и журналов необходимо подтвердить сведения о ППЭ, выполнив авторизацию в разделе \"Авторизация и ключ\".";

        public string DownloadFullPackagesViewNotAuthorizedMsg =>
            "Для получения интернет-пакетов с ЭМ необходимо подтвердить сведения о ППЭ, выполнив авторизацию в разделе \"Авторизация и ключ\".";

        /// <summary>
        /// Says the token is loaded rather than connected, in line with the token file that
        /// KeyUploadTitle asks to load in the settings.
        /// </summary>
        public string TokenConnect => "Токен загружен";
        public string TokenDisconnect => "Токен не загружен";

        public string KeyUploadShortTitle => "Пароль доступа к токену ОГЭ:";

        /// <summary>
        /// Differs from the EgeUIManager text only in its first sentence, which requires the
        /// virtual ОГЭ token file to be loaded in the settings before the password field becomes
        /// available.
        /// </summary>
        public string KeyUploadTitle =>
            "В разделе настроек станции должна быть выполнена загрузка файла виртуального токена ОГЭ. Поле ввода пароля к токену ОГЭ станет доступно после его загрузки." +
            "\r\n\r\nДля авторизации на федеральном портале и подтверждения настроек станции авторизации выберите дату экзамена из списка, введите пароль к токену и нажмите кнопку «Авторизация»" +
            "\r\nДля получения ключа доступа к ЭМ, размещенного на федеральном портале, выберите текущую дату экзамена из списка, введите пароль к токену и нажмите кнопку «Основной ключ»." +
            "\r\nДля запроса резервного ключа доступа к ЭМ выберите текущую дату экзамена из списка, введите пароль к токену и нажмите кнопку «Резервный ключ».";

        public string ReserveListeningKeyText => "Использование новой резервной станции для воспроизведения аудио";
        public string FederalPortalText => "сервис выдачи ЭМ";
    }
}
