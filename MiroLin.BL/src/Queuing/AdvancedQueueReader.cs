namespace MiroLin.BL.Queuing
{
    /// <summary>
    /// Класс чтения и записи в очередь стандартными средсевами Oracle
    /// </summary>
    public class AdvancedQueueReader : IQueueReader
    {
        #region Constructors

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Отправить запрос в очередь
        /// </summary>
        /// <param name="msg">json сообщение</param>
        public void SendRequest(QueueMessage msg)
        {
        }

        /// <summary>
        /// Получить запрос из очереди
        /// </summary>
        /// <returns></returns>
        public QueueMessage ReceiveRequest()
        {
            // Always returns null, and SendRequest does nothing; callers see an empty queue.
            return null;
        }

        #endregion Methods
    }
}
