using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.XEye
{
    /// <summary>
    /// A step of an approval ticket. A decision is still pending while its Action is None.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("1A0FAC84-0D42-4DD0-B6AA-C755B5BF50D5")]
    [DisplayEntityName("XEyeTicketStep", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyeTicketStep : CmpPsevdoOwned<long, XEyeTicket>
    {
        private ISet<XEyeTicketStepUserAction> _usersActions;
        private EventedSetWrapper<XEyeTicketStepUserAction> _wrappedUsersActions;

        [Display(Name = "XEyeProcessOneStep", ResourceType = typeof(SR))]
        public virtual XEyeProcessOneStep StepDefinition { get; set; }

        public virtual XEyeTicketStatus Status { get; set; }

        [ShowCollectionDetails]
        public virtual ISet<XEyeTicketStepUserAction> UsersActions
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<XEyeTicketStepUserAction, long, XEyeTicketStep>(ref _usersActions, ref _wrappedUsersActions, this);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _usersActions, ref _wrappedUsersActions, value, this);
            }
        }

        /// <summary>
        /// Возвращает true, если по этапу еще не было ни одного решения
        /// </summary>
        /// <returns></returns>
        public virtual bool IsNew()
        {
            // This is also true for a step with no actions at all, because All on an empty set
            // returns true.
            return UsersActions.All(x => x.Action == StepUserAction.None);
        }

        /// <summary>
        /// Возвращает активных пользователей
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<User> GetActiveUsers()
        {
            return GetActiveActions().Select(x => x.User);
        }

        /// <summary>
        /// Возвращает активные действия - те, которые еще не обработаны (с ними еще можно совершить действие)
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<XEyeTicketStepUserAction> GetActiveActions()
        {
            // This is a lazy query, evaluated again on each enumeration, so it reflects actions
            // changed after the call.
            return UsersActions.Where(x => !x.IsComplete());
        }

        /// <summary>
        /// возвращает активное действие по пользователю (для которого можно совершить действие)
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public virtual XEyeTicketStepUserAction GetActiveActionByUser(User user)
        {
            // Users are matched by Id, not by reference. If a user has several pending actions,
            // only the first is returned. A null user throws.
            return UsersActions.FirstOrDefault(x => x.Action == StepUserAction.None && x.User.Id == user.Id);
        }

        /// <summary>
        /// Возвращает true, если этап завершен
        /// </summary>
        /// <returns></returns>
        public virtual bool IsComplete()
        {
            // This depends only on Status. A step counts as complete even while some of its
            // actions are still pending.
            return Status != XEyeTicketStatus.InProgress;
        }
    }
}
