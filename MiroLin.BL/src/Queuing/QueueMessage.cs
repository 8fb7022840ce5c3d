using MiroLin.BL.Serialization;
using Newtonsoft.Json;

namespace MiroLin.BL.Queuing
{
    /// <summary>
    /// Элемент очереди
    /// </summary>
    public class QueueMessage
    {
        /// <summary>
        /// Код задания
        /// </summary>
        public long JobId { get; set; }

        /// <summary>
        /// Обработчик задания
        /// </summary>
        public string JobHandler { get; set; }

        /// <summary>
        /// json данных, связанных с заданием
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Пользователь
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Serialized as UTF-8 JSON into the body of the queue message and read back by
        /// ServiceBrokerReader.ReceiveRequest.
        /// </summary>
        public string ToJson()
        {
            return JSON.SerializeObject(this);
        }
    }
}
