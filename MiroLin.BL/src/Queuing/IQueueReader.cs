namespace MiroLin.BL.Queuing
{
    /// <summary>
    /// Интерфейс для создания технического мини-провая, работающего с очередью
    /// </summary>
    public interface IQueueReader
    {
        /// <summary>
        /// Отправить запрос в очередь
        /// </summary>
        /// <param name="msg">json сообщение</param>
        void SendRequest(QueueMessage msg);

        /// <summary>
        /// Получить запрос из очереди
        /// </summary>
        /// <returns></returns>
        QueueMessage ReceiveRequest();
    }
}
