/*
 * Handles the posted user card for controllers that edit users, with the card model set by
 * TViewModel. The stored password hash is written back onto the posted user. A password change
 * goes through the membership provider only when an old or new password was entered. A failed
 * change or invalid model state rolls back the session transaction. Only after base.Edit succeeds
 * does it switch the user's culture and clear the user's menu, task and tree caches.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.User;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.TaskModel;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// Abstract base; concrete controllers supply TViewModel, which must have a parameterless
	/// constructor.
	/// </summary>
	public abstract class BaseUserController<TViewModel> : BaseEditController<User, User, Int32, UserIndexModel, ConfiguredCardModel<TViewModel>, UserRights>
		where TViewModel : IViewModelConfiguratorWithActions, new()
	{
		protected const string PWDFORNEW = "Created_from_gui!!!";

		protected BaseUserController(Lazy<IBaseEditControllerHelper<User, User, Int32>> controllerHelper)
			: base(controllerHelper)
		{
		}

		[HttpPost]
		public override ActionResult Edit(Int32 id, EntityWithExtenders<User, Int32> entityWithExtenders)
		{
			// The entity is read right after this check, so a null argument fails here and not
			// later.
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException("entityWithExtenders");
			}
			// The card's password hash is not the user's to post: the stored one stays (a password changes through its fields).
			entityWithExtenders.Entity.PasswordHash = IocContainer.Get<IRepository<User, Int32>>().Queryable.Where(u => u.Id == id).Select(u => u.PasswordHash).FirstOrDefault();

			// The password path runs only for a valid model with an old or new password; an edit
			// with both empty leaves the password alone.
			if (ModelState.IsValid && (!String.IsNullOrEmpty(entityWithExtenders.Entity.OldPassword) || !String.IsNullOrEmpty(entityWithExtenders.Entity.NewPassword)))
			{
				User user = entityWithExtenders.Entity;
				try
				{
					// An old password equal to PWDFORNEW is sent as empty, so a user still holding
					// that placeholder can get a new password without giving an old one.
					if (!NNMembershipProvider.ChangePassword(entityWithExtenders, (user.OldPassword == PWDFORNEW) ? String.Empty : user.OldPassword, user.NewPassword))
					{
						// A false result and a ValidationException both roll back and end as a
						// BLException, so base.Edit never runs after a failed change.
						IocContainer.Get<ISessionHelper>().BeginTransaction().Rollback();
						throw new BLException("Change password failed");
					}
				}
				catch (ValidationException exc)
				{
					IocContainer.Get<ISessionHelper>().BeginTransaction().Rollback();
					throw new BLException(exc.Message);
				}
				// After a successful change, the entity goes on to base.Edit with the new password
				// as its old one.
				user.OldPassword = user.NewPassword;
			}

			if (!ModelState.IsValid)
			{
				IocContainer.Get<ISessionHelper>().BeginTransaction().Rollback();
			}
			// The card does not post the personal profile (a hidden entity field): the stored one stays.
			if (entityWithExtenders.Extenders.TryGetValue(typeof(UserTechInfo), out var postedTechInfo) && ((UserTechInfo)postedTechInfo).PersPrfl == null)
				((UserTechInfo)postedTechInfo).PersPrfl = IocContainer.Get<IRepository<UserTechInfo, Int32>>().Queryable.Where(t => t.Id == id).Select(t => t.PersPrfl).FirstOrDefault();
			// Even with invalid model state, base.Edit still builds the result, which is returned
			// unchanged below.
			ActionResult act = base.Edit(id, entityWithExtenders);
			if (!ModelState.IsValid)
			{
				return act;
			}

			IEntityExtender techInfo;
			if (entityWithExtenders.Extenders.TryGetValue(typeof(UserTechInfo), out techInfo))
			{
				// The culture comes from the personal profile kept above, so an edit posted
				// without it still switches to the stored setting.
				UserCultureLocalizationHelper.TrySwitchCulture(((UserTechInfo)techInfo).PersPrfl.GetSetting<LocalCultureEnumSetting, LocalCultureEnum>(), entityWithExtenders.Entity.Code);
			}

			// These caches are keyed by user code and cleared only after a successful save.
			MenuModel.ClearUserMenusCache(entityWithExtenders.Entity.Code);
			CacheOfTaskItems.ClearUserTasks();
			TreeCacheReseter.ResetCacheForUser(entityWithExtenders.Entity.Code);

			return act;
		}
	}
}
