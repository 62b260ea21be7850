namespace Evvetia.DataTransfer
{

    /// <summary>
    /// Steps of one client upload: a header first, then chunks, ending with the last chunk.
    /// </summary>
    public enum DataTransferCommand
    {
        /// <summary>
        /// Отправка заголовка
        /// </summary>
        ClientSendHeader,

        /// <summary>
        /// Отправка куска данных на сервер
        /// </summary>
        ClientSendChunkData,
        ClientSendChunk = ClientSendChunkData,

        /// <summary>
        /// Отправка последнего куска данных
        /// </summary>
        ClientSendLastChunk,
    }

}
