using System;
using MiroLin.Tech.BL.Logging.UserActivity;

namespace MiroLin.Web.Logging
{
    /// <summary>
    /// Параметр Контроллера, определяющий тип действия, логируемого для метода
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ActionTypeActivityLogAttribute : System.Attribute
    {
        #region .ctor

        /// <summary>
        /// Создает объект атрибута
        /// </summary>
        public ActionTypeActivityLogAttribute()
        {
            //По умолчанию тип действия не задан
            Action = ActionType.NoType;
        }

        /// <summary>
        /// Создает объект атрибута с выбранным типом действия
        /// </summary>
        /// <param name="action">Тип действия, логируемый для метода</param>
        public ActionTypeActivityLogAttribute(ActionType action)
        {
            // When neither the action nor the controller has this attribute, the logger uses a
            // default instance whose type is NoType.
            Action = action;
        }

        #endregion

        /// <summary>
        /// Определяет тип действия, логируемого для метода
        /// </summary>
        public ActionType Action { get; }
    }
}
