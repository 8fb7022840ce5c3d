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
            // and the deserialization constructor does not restore them.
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
