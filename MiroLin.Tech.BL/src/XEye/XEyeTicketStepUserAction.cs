using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;

namespace MiroLin.Tech.BL.XEye
{
    /// <summary>
    /// One user's decision on a ticket step. OnBehalfOf, when set, means User acted for another
    /// user.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("83342B44-892A-4E11-94B5-605FC760701E")]
    [DisplayEntityName("XEyeTicketStepUserAction", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyeTicketStepUserAction : CmpPsevdoOwned<long, XEyeTicketStep>
    {
        /// <summary>
        /// Действие пользователя 
        /// </summary>
        public virtual StepUserAction Action { get; set; }
        
        /// <summary>
        /// Пользователь
        /// </summary>
        public virtual User User { get; set; }

        /// <summary>
        /// источник аутентификации действия
        /// </summary>
        public virtual UserOrigin Origin { get; set; }

        /// <summary>
        /// если есть, действие от имени пользователя
        /// </summary>
        public virtual User OnBehalfOf { get; set; }
        
        /// <summary>
        /// дата совершения действия
        /// </summary>
        public virtual DateTime? DateTime { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        public virtual string Comment { get; set; }

        /// <summary>
        /// Возвращает true, если действие совершено
        /// </summary>
        /// <returns></returns>
        public virtual bool IsComplete()
        {
            // None is the only pending value, so every other action counts as done.
            return Action != StepUserAction.None;
        }
    }
}
