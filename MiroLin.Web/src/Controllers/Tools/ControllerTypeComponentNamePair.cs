using System;

namespace MiroLin.Web.Controllers.Tools
{
    /// <summary>
    /// Пара контроллер - имя компонента
    /// </summary>
    public class ControllerTypeComponentNamePair
    {
        /// <summary>
        /// Конструктор пары <see cref="ControllerTypeComponentNamePair"/>.
        /// </summary>
        /// <param name="cType">Тип котроллера</param>
        /// <param name="componentName">Имя компонента</param>
        public ControllerTypeComponentNamePair(Type cType, string componentName)
        {
            // Neither argument is checked, so both properties may hold null.
            ControllerType = cType;
            ComponentName = componentName;
        }

        #region Свойства

        /// <summary>
        /// Тип контроллера
        /// </summary>
        public Type ControllerType { get; }

        /// <summary>
        /// Имя компонента
        /// </summary>
        public string ComponentName { get; }

        #endregion
    }
}
