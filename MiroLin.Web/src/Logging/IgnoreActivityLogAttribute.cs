using System;
using MiroLin.Tech.BL.Logging.UserActivity;

namespace MiroLin.Web.Logging
{

    /// <summary>
    /// Параметр Контроллера, определяющий условия игнорирования логирования
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class IgnoreActivityLogAttribute : System.Attribute
    {
        #region .ctor

        /// <summary>
        /// Создает объект атрибута, который всегда выполняет логирование
        /// </summary>
        public IgnoreActivityLogAttribute()
        {
            //По умолчанию данные логируются
            IgnoreLevel = IgnoreLogLevel.NoIgnore;
        }

        /// <summary>
        /// Создает объект атрибута с определенным уровнем игнорирования
        /// </summary>
        /// <param name="ignoreLogLevel">Параметр определения логирования</param>
        public IgnoreActivityLogAttribute(IgnoreLogLevel ignoreLogLevel)
        {
            // The level is read by the controller logger and passed on with every action-stage
            // entry.
            IgnoreLevel = ignoreLogLevel;
        }

        #endregion

        /// <summary>
        /// Определяет логирование данных
        /// </summary>
        public IgnoreLogLevel IgnoreLevel { get; }
    }
}
