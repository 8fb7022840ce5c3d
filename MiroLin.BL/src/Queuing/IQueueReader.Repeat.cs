namespace MiroLin.BL.Queuing
{
	/// <summary>
	/// SendRequest enqueues a message; ReceiveRequest waits for one.
	/// </summary>
	public interface IQueueReader
	{
		void SendRequest(QueueMessage msg);

		/// <summary>
		/// Блокирует вызвавший поток, пока не придет сообщение.
		/// </summary>
		/// <returns>Null, если пришло сообщение о выключении сервера</returns>
		QueueMessage ReceiveRequest();
	}
}
