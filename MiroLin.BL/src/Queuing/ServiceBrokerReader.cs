/*
 * Sends and receives QueueMessage objects as UTF-8 JSON over SQL Server Service Broker, using the
 * Service, Conversation and Message classes of Microsoft.Samples.SqlServer. Each call opens its
 * own connection, using the connection string of the IConectionContext resolved from IocContainer.
 * All broker work for the call runs in one transaction that is committed at the end, so an
 * exception before Commit leaves nothing committed. SendRequest opens a dialog from the
 * "JobClient" service to "JobService" under "JobContract", and ReceiveRequest reads through
 * "JobService".
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Data.SqlClient;
using Microsoft.Samples.SqlServer;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Serialization;
using Newtonsoft.Json;

namespace MiroLin.BL.Queuing
{
    /// <summary>
    /// Класс чтения и записи в очередь на основе Microsoft SQL Service Broker'а
    /// </summary>
    public class ServiceBrokerReader : IQueueReader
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
            if (msg == null)
                throw new ArgumentNullException(nameof(msg));

            using (var cn = new SqlConnection(IocContainer.Get<IConectionContext>().GetConnectionString()))
            {
                cn.Open();

                var c = new Service("JobClient", cn) {FetchSize = 1};
                var tn = cn.BeginTransaction();
                // The dialog gets a one-minute lifetime, and its conversation is ended in the same
                // transaction right after the single send.
                var cs = c.BeginDialog("JobService", null, "JobContract", TimeSpan.FromMinutes(1), false, cn, tn);

                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(msg.ToJson()));
                var m = new Message("JobRequest", stream);
                cs.Send(m, cn, tn);

                cs.EndConversation(cn, tn);

                tn.Commit();
                cn.Close();
            }
        }

        /// <summary>
        /// Получить запрос из очереди
        /// </summary>
        /// <returns></returns>
        public QueueMessage ReceiveRequest()
        {
            QueueMessage result = null;

            using (var cn = new SqlConnection(IocContainer.Get<IConectionContext>().GetConnectionString()))
            {
                cn.Open();

                var b = new Service("JobService", cn) {FetchSize = 1};
                var tn = cn.BeginTransaction();

                Conversation cs = b.GetConversation(cn, tn);
                // When GetConversation yields null, the null-conditional calls skip both reading
                // and ending the conversation, and null is returned after the commit.
                Message m = cs?.Receive();

                if (m?.Body != null)
                {
                    var sr = new StreamReader(m.Body, Encoding.UTF8);
                    result = JSON.DeserializeObject<QueueMessage>(sr.ReadToEnd());
                    sr.Dispose();
                }

                cs?.EndConversation(cn, tn);

                tn.Commit();
                cn.Close();
            }

            return result;
        }

        #endregion Methods
    }
}
