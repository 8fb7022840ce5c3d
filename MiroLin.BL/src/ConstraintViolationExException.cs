using System;
using System.Runtime.Serialization;
using NHibernate.Exceptions;
namespace MiroLin.BL
{
    /// <summary>
    /// Нарушение связки обязательного поля.
    /// </summary>
    [Serializable]
    public class ConstraintViolationExException : ConstraintViolationException
    {
        /// <summary>
        /// Наименование сущности.
        /// </summary>
        public string EntityName { get; }

        /// <summary>
        /// Идентификатор сущности.
        /// </summary>
        public object Identifier { get; }

        /// <summary>
        /// Пользовательское сообщение.
        /// </summary>
        public string UserMessage { get; }

        /// <summary>
        /// Для вызова при десериализации.
        /// </summary>
        protected ConstraintViolationExException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            EntityName = info.GetString("EntityName");
            Identifier = info.GetValue("Identifier", typeof(object));
            UserMessage = info.GetString("UserMessage");
        }

        /// <summary>
        /// Сохранение данных исключения при сериализации.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("EntityName", EntityName);
            info.AddValue("Identifier", Identifier, typeof(object));
            info.AddValue("UserMessage", UserMessage);
        }

        /// <summary>
        /// Инициализация объекта исключения.
        /// </summary>
        /// <param name="message">Сообщение об исключении.</param>
        /// <param name="innerException">Вложенное исключение (если есть).</param>
        /// <param name="sql">Sql запрос, приведший к ошибке.</param>
        /// <param name="constraintName">Наименование обязательного поля.</param>
        /// <param name="entityName">Наименование сущности.</param>
        /// <param name="identifier">Идентификатор сущности.</param>
        /// <param name="userMessage">Пользовательское сообщение (если есть).</param>
        public ConstraintViolationExException(
            string message, 
            Exception innerException, 
            string sql, 
            string constraintName,
            string entityName,
            object identifier,
            string userMessage = null)
            : base(message, innerException, sql, constraintName)
        {
            // These values are set only by this overload; the other constructors leave them null,
            // and the deserialization constructor restores them from the serialized data.
            EntityName = entityName;
            Identifier = identifier;
            UserMessage = userMessage;
        }

        /// <summary>
        /// Инициализация объекта исключения.
        /// </summary>
        /// <param name="message">Сообщение об исключении.</param>
        /// <param name="innerException">Вложенное исключение (если есть).</param>
        /// <param name="sql">Sql запрос, приведший к ошибке.</param>
        /// <param name="constraintName">Наименование обязательного поля.</param>
        public ConstraintViolationExException(string message, Exception innerException, string sql, string constraintName)
            : base(message, innerException, sql, constraintName)
        {

        }

        /// <summary>
        /// Инициализация объекта исключения.
        /// </summary>
        /// <param name="message">Сообщение об исключении.</param>
        /// <param name="innerException">Вложенное исключение (если есть).</param>
        /// <param name="constraintName">Наименование обязательного поля.</param>
        public ConstraintViolationExException(string message, Exception innerException, string constraintName)
            : base(message, innerException, constraintName)
        {

        }
    }
}
