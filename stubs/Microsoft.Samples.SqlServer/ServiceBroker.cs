// Stand-in for the Service Broker sample interface: a Broker service (its queue), dialogs and messages over T-SQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.SqlClient;

namespace Microsoft.Samples.SqlServer
{
    public class Message
    {
        public Message(string type, Stream body) { Type = type; Body = body; }
        public string Type { get; }
        public Stream Body { get; }
    }

    public class Service
    {
        readonly string _name, _queue;

        public Service(string name, SqlConnection connection)
        {
            _name = name;
            using (var cmd = new SqlCommand("SELECT q.name FROM sys.services s JOIN sys.service_queues q ON s.service_queue_id = q.object_id WHERE s.name = @name", connection))
            {
                cmd.Parameters.AddWithValue("@name", name);
                _queue = (string)cmd.ExecuteScalar() ?? throw new ArgumentException("No Service Broker service " + name);
            }
        }

        /// <summary>Most messages one RECEIVE takes.</summary>
        public int FetchSize { get; set; } = 1;

        internal static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

        public Conversation BeginDialog(string toServiceName, string brokerInstance, string contract, TimeSpan lifetime, bool encryption,
            SqlConnection connection, SqlTransaction transaction)
        {
            var sql = $"DECLARE @h UNIQUEIDENTIFIER; BEGIN DIALOG @h FROM SERVICE {Quote(_name)} TO SERVICE @to" + (brokerInstance == null ? "" : ", @broker") +
                      $" ON CONTRACT {Quote(contract)} WITH LIFETIME = @lifetime, ENCRYPTION = {(encryption ? "ON" : "OFF")}; SELECT @h";
            using (var cmd = new SqlCommand(sql, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@to", toServiceName);
                if (brokerInstance != null) cmd.Parameters.AddWithValue("@broker", brokerInstance);
                cmd.Parameters.AddWithValue("@lifetime", (int)lifetime.TotalSeconds);
                return new Conversation((Guid)cmd.ExecuteScalar(), new Queue<Message>());
            }
        }

        /// <summary>Receives up to FetchSize messages of the next conversation; null when the queue is empty.</summary>
        public Conversation GetConversation(SqlConnection connection, SqlTransaction transaction)
        {
            var sql = $"RECEIVE TOP (@n) conversation_handle, message_type_name, message_body FROM {Quote(_queue)}";
            using (var cmd = new SqlCommand(sql, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@n", FetchSize);
                var messages = new Queue<Message>();
                Guid? handle = null;
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        handle = handle ?? r.GetGuid(0);
                        messages.Enqueue(new Message(r.GetString(1), r.IsDBNull(2) ? null : new MemoryStream((byte[])r[2])));
                    }
                return handle == null ? null : new Conversation(handle.Value, messages);
            }
        }
    }

    public class Conversation
    {
        readonly Queue<Message> _received;

        internal Conversation(Guid handle, Queue<Message> received) { Handle = handle; _received = received; }

        public Guid Handle { get; }

        public Message Receive() => _received.Count > 0 ? _received.Dequeue() : null;

        public void Send(Message message, SqlConnection connection, SqlTransaction transaction)
        {
            var body = new MemoryStream();
            message.Body?.CopyTo(body);
            using (var cmd = new SqlCommand($"SEND ON CONVERSATION @h MESSAGE TYPE {Service.Quote(message.Type)} (@body)", connection, transaction))
            {
                cmd.Parameters.AddWithValue("@h", Handle);
                cmd.Parameters.Add("@body", SqlDbType.VarBinary, -1).Value = body.ToArray();
                cmd.ExecuteNonQuery();
            }
        }

        public void EndConversation(SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("END CONVERSATION @h", connection, transaction))
            {
                cmd.Parameters.AddWithValue("@h", Handle);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
