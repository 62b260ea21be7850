/*
 * Declares how uploaded reports are checked and queued. A validator turns a report and an optional
 * date into flag results. A queue takes a report with its file name and bytes, and it reports
 * failures through Error.
 */
using Evvetia.Common.MVP.Interfaces;
using Evvetia.ProtocolEntities;
using StationClient.Core.MVP.Views.ActsUpload;
using System;

namespace StationClient.Core.MVP.Presenters.DocumentUploads
{
    /// <summary>
    /// Each value is a distinct power of two, so several failures can be combined: WrongRegion |
    /// WrongStation is 2 | 4 = 6, and a caller can test each bit with HasFlag.
    /// </summary>
    [Flags]
    public enum UploadValidatorResult
    {
        [System.ComponentModel.Description("Проверка пройдена")]
        Ok = 1 << 0,

        [System.ComponentModel.Description("Регион не соответствует указанному в настройках")]
        WrongRegion = 1 << 1,

        [System.ComponentModel.Description("Номер ППЭ не соответствует указанному в настройках")]
        WrongStation = 1 << 2,

        [System.ComponentModel.Description("Нет данных о ППЭ и региону в настройках приложения")]
        EmptyInfo = 1 << 3,

        [System.ComponentModel.Description("Дата экзамена выбранных для передачи файлов отличается от указанной в фильтре")]
        WrongExamDate = 1 << 4,

        [System.ComponentModel.Description("Дата экзамена не выбрана")]
        WrongSelectedDate = 1 << 5,
    }

    public interface IUploadValidator
    {
        UploadValidatorResult Validate(BaseReport doc, DateTime? selectedDate);
    }

    public interface IActsUploadQueue
    {
        event Action Error;

        void Add(BaseReport report, string filename, byte[] data);
    }
}
