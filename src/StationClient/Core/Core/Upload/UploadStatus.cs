namespace StationClient.Core.Core.Upload
{
    /// <summary>Статусы загрузки/выгрузки</summary>
    public enum UploadStatus
    {
        /// <summary>Активная передача</summary>
        Run = 0,

        /// <summary>Передача остановлена</summary>
        Stop = 1,

        /// <summary>Операция успешно завершена</summary>
        Done = 2,

        /// <summary>Данные не передаются</summary>
        Idle = 3
    }
}
