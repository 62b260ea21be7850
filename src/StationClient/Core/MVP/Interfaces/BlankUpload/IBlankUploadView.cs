using Evvetia.Common.MVP.Interfaces;

using StationClient.Core.DatabaseEntities;

using System;
using System.Collections.Generic;

using Evvetia.DataTransfer;

namespace StationClient.Core.MVP.Interfaces.BlankUpload
{
    /// <summary>
    /// Представление страницы загрузки бланков ответов
    /// </summary>
    public interface IBlankUploadView : IView
    {
        /// <summary>
        /// The handler returns whether going back is allowed. With several subscribers the
        /// invocation returns only the last handler's result, so attach one.
        /// </summary>
        event Func<bool> OnCheckCanBack;

        /// <summary>
        /// Событие на выбор файлов к добавлению в отправку
        /// </summary>
        event Action<string[], string> OnUploadFiles;

        /// <summary>
        /// Событие на выбор файлов к добавлению в отправку
        /// </summary>
        event Action<IEnumerable<FileTransferInfo>, string> OnUploadVoiceFiles;

        /// <summary>
        /// Событие вызывающее пересчёт размеров представления
        /// </summary>
        event Action<int> OnSizeChange;

        /// <summary>
        /// Событие на удаление файла из отправки
        /// </summary>
        event Action<IEnumerable<ITransferInfo>> OnDelete;

        /// <summary>
        /// Событие на остановку отправки пакета
        /// </summary>
        event Action<IEnumerable<ITransferInfo>> OnStop;

        /// <summary>
        /// Событие на запуск отправки пакета
        /// </summary>
        event Action<IEnumerable<ITransferInfo>> OnStart;

        /// <summary>
        /// Событие обновления списка загружаемых файлов
        /// </summary>
        event Action OnRefresh;

        /// <summary>
        /// Событие вызываемое при смене даты экзамена
        /// </summary>
        event Action OnExamSelected;

        event Action<bool> OnConfirm;

        /// <summary>
        /// Событие нажатия на кнопку назад
        /// </summary>
        event Action OnBackClick;

        /// <summary>
        /// Статус соединения
        /// </summary>
        ServerConnectionState ConnectionStatus { set; }

        /// <summary>
        /// Выбранная дата в календаре
        /// </summary>
        DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Видимость формы загрузки аудио ответов
        /// </summary>
        bool AudioAnswersVisible { set; }

        #region Выгрузка бланков

        /// <summary>
        /// Установить ошибку загрузки на Федеральный врем с указанием блока
        /// </summary>
        /// <param name="file"></param>
        void BlockUploadError(FileTransferInfo file);

        /// <summary>
        /// Обновлено состояние загрузки
        /// </summary>
        /// <param name="file"></param>
        void UpdateTask(FileTransferInfo file);

        /// <summary>
        /// Изменена скорость загрузки
        /// </summary>
        /// <param name="speed"></param>
        void SpeedUpload(float speed);

        /// <summary>
        /// Привязка списка зарегистрированных файлов на загрузку
        /// </summary>
        /// <param name="files"></param>
        void BindFileUploaded(IEnumerable<FileTransferInfo> files);

        /// <summary>
        /// Привязка списка дат экзаменов
        /// </summary>
        /// <param name="result"></param>
        void BindExamDates(DateTime[] result);

        /// <summary>
        /// confirmDate is nullable, so the view must accept completion without a date.
        /// DisablePackageComplete is the separate call that turns the state off.
        /// </summary>
        void PackageComplete(DateTime? confirmDate);

        void DisablePackageComplete();

        /// <summary>
        /// isAuthorized is nullable, so the view must show an unknown state as well as true and
        /// false. isReserve is always given.
        /// </summary>
        void RefreshAuthorizedState(bool? isAuthorized, bool isReserve);

        #endregion
    }
}
