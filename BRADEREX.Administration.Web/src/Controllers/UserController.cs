/*
 * Links administration users to an external identity through SageIdHelper, and lets the signed-in
 * user edit their own card. Each map or change-password action stores its target user id in the
 * MVC session, starts the external flow, and hands its result to a dialog. The matching *Result
 * action reads that id back, clears it, stores the returned email through UpdateSageId, and
 * redirects to the edit view. The id -1 (CURRENT_USER_ID) stands for the signed-in user
 * throughout. For that id, repository access runs with functional right checks switched off.
 */
using FluentSecurity;
using BRADEREX.Administration.Web.Models.User;
using System;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Authentication;
using SageId;

namespace BRADEREX.Administration.Web.Controllers
{
   public class UserController : BaseUserController<UserViewModelConfigurator>
   {
      /// <summary>
      /// Sentinel id resolved by GetId to the session's CurrentUserId. GetId(-1) yields the
      /// signed-in user's id, while GetId(7) stays 7.
      /// </summary>
      private const int CURRENT_USER_ID = -1;
      /// <summary>
      /// Action availability values; GetActionsAvailability combines them with |=, so each one is a
      /// separate bit.
      /// </summary>
      private const int EDIT_AVAILABILITY = 4;
      private const int SAGEID_MAP_ACTIONS = 8;
      private const int SAGEID_MAPPED_ACTIONS = 16;
      private const int SAGEID_CURRENT_ACTIONS = 32;
      /// <summary>
      /// Created on first use by the SageIdHelper property, so Dispose may find it null.
      /// </summary>
      private SageIdHelper _sageIdHelper;
      
      public UserController(Lazy<IBaseEditControllerHelper<User, User, int>> controllerHelper) : base(controllerHelper)
      {
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Only a helper that was actually created is disposed.
            _sageIdHelper?.Dispose();
         }

         base.Dispose(disposing);
      }

      protected override object GetEntityForCreate()
      {
         EntityWithExtenders<User, int> user = CreateNewTemplateWithExtenders(false);
         // New users start with OldPassword preset to PWDFORNEW; Create later sets the real
         // password and clears this field.
         user.Entity.OldPassword = PWDFORNEW;
         return (user);
      }

      [HttpPost]
      public override ActionResult Create(EntityWithExtenders<User, int> entity)
      {
         if (entity == null)
         {
            throw new ArgumentNullException(@"entity");
         }

         if (this.ModelState.IsValid)
         {
            var user = entity.Entity;

            // Sets the initial password from NewPassword with an empty old password. A failure
            // rolls back the session transaction and throws, so the user is never created.
            bool changeResult = MiroLin.Tech.BL.Membership.NNMembershipProvider.ChangePassword(entity, string.Empty, user.NewPassword, false);

            if (!changeResult )
            {
               IocContainer.Get<ISessionHelper>().BeginTransaction().Rollback();
               throw new BLException("Set password failed");
            }

            // Cleared after the password is set, so the preset from GetEntityForCreate is not
            // passed on to base.Create.
            user.OldPassword = null;
         }
         else
         {
            IocContainer.Get<ISessionHelper>().BeginTransaction().Rollback();
         }

         return base.Create(entity);
      }

      private SageIdHelper SageIdHelper => this._sageIdHelper ?? (this._sageIdHelper = new SageIdHelper(this));

      public ActionResult MapCurrentToExistingSageID()
      {
         return MapToExistingSageIDImpl(CURRENT_USER_ID);
      }

      public ActionResult MapToExistingSageID(int id)
      {
         return MapToExistingSageIDImpl(id);
      }

      private ActionResult MapToExistingSageIDImpl(int id)
      {
         lock (this.MvcSession.SyncRoot)
         {
            // Recorded before the external flow starts; MapToExistingSageIDResult later reads this
            // id and clears it.
            this.MvcSession["MappingToUserId"] = id;
         }

         var user = GetUser(id);

         // A user who already has a SageIdEmail gets an explanatory dialog, and the external flow
         // is never started.
         if (!string.IsNullOrEmpty(user.SageIdEmail))
         {
            return PartialDialogView(null, null, string.Format(Cult.Inv(), SR.UserIsAlreadyMappedToSageID, user.Code, user.SageIdEmail), null, true);
         }

         var result = this.SageIdHelper.RegisterExisting(new { controller = @"Administration/User", action = @"MapToExistingSageIDResult" });

         // An empty result means the helper failed; its reason is read from the session key
         // SAGEID_Message.
         if (String.IsNullOrEmpty(result))
         {
            string msg;

            lock (this.MvcSession.SyncRoot)
            {
               msg = this.MvcSession[@"SAGEID_Message"]?.ToString();
            }

            return PartialDialogView(null, null, "Mapping to existing Sage ID failed: " + msg, null, true);
         }

         // Signs out the current external session before the dialog is returned with the
         // registration result.
         SageIdHelper.SignOutCurrentSageIdSession();

         return PartialDialogView(null, null, null, null, false, result);
      }

      public ActionResult MapToExistingSageIDResult(string id)
      {
         int userId;

         lock (this.MvcSession.SyncRoot)
         {
            // The stored id is single-use: it is cleared at once. A callback that arrives without
            // a preceding MapToExisting call gets a 403.
            var storedUserId = this.MvcSession[@"MappingToUserId"] as int?;
            this.MvcSession[@"MappingToUserId"] = null;

            if (!storedUserId.HasValue)
            {
               throw new HttpException(403, String.Empty);
            }

            userId = storedUserId.Value;
         }

         var email = this.SageIdHelper.RegisterExistingResultEmail(id);

         // An empty email leaves the user unchanged, but the redirect back to Edit still happens.
         if (!string.IsNullOrEmpty(email))
         {
            this.UpdateSageId(userId, email);
         }

         return this.RedirectToAction(userId, @"Edit");
      }

      public ActionResult MapCurrentToNewSageID()
      {
         return MapToNewSageIDImpl(CURRENT_USER_ID);
      }

      public ActionResult MapToNewSageID(int id)
      {
         return MapToNewSageIDImpl(id);
      }

      private ActionResult MapToNewSageIDImpl(int id)
      {
         lock (this.MvcSession.SyncRoot)
         {
            // Shares the MappingToUserId key with the existing-identity flow; whichever flow
            // started last owns the value.
            this.MvcSession[@"MappingToUserId"] = id;
         }

         var user = GetUser(id);

         if (!string.IsNullOrEmpty(user.SageIdEmail))
         {
            return PartialDialogView(null, null, string.Format(Cult.Inv(), SR.UserIsAlreadyMappedToSageID, user.Code, user.SageIdEmail), null, true);
         }

         var result = this.SageIdHelper.RegisterNew(new { controller = @"Administration/User", action = @"MapToNewSageIDResult" }, false);

         if (String.IsNullOrEmpty(result))
         {
            string msg;

            lock (this.MvcSession.SyncRoot)
            {
               msg = this.MvcSession[@"SAGEID_Message"]?.ToString();
            }

            return PartialDialogView(null, null, @"Mapping to new Sage ID failed: " + msg, null, true);
         }

         SageIdHelper.SignOutCurrentSageIdSession();

         return PartialDialogView(null, null, null, null, false, result);
      }

      public ActionResult MapToNewSageIDResult(string id)
      {
         int userId;

         lock (this.MvcSession.SyncRoot)
         {
            var storedUserId = this.MvcSession[@"MappingToUserId"] as int?;
            this.MvcSession[@"MappingToUserId"] = null;

            if (!storedUserId.HasValue)
            {
               throw new HttpException(403, String.Empty);
            }

            userId = storedUserId.Value;
         }

         // Same single-use id handling as MapToExistingSageIDResult, but the email comes from the
         // new-registration result.
         var email = this.SageIdHelper.RegisterNewResultEmail(id);

         if (!string.IsNullOrEmpty(email))
         {
            this.UpdateSageId(userId, email);
         }

         return this.RedirectToAction(userId, @"Edit");
      }

      public ActionResult ChangeCurrentSageIDPassword()
      {
         return ChangeSageIDPasswordImpl(CURRENT_USER_ID);
      }

      public ActionResult ChangeSageIDPassword(int id)
      {
         return ChangeSageIDPasswordImpl(id);
      }

      private ActionResult ChangeSageIDPasswordImpl(int id)
      {
         lock (this.MvcSession.SyncRoot)
         {
            this.MvcSession[@"ChangingSageIdPasswUserId"] = id;
         }

         var user = GetUser(id);

         // A password change needs a mapped email that equals the email of the external session
         // currently signed in. Otherwise a dialog explains the mismatch.
         if (String.IsNullOrEmpty(user.SageIdEmail))
         {
            return PartialDialogView(null, null, "User '" + user.Code + "' does not have corresponding Sage ID", null, true);
         }

         if (user.SageIdEmail != SageIdHelper.CurrentSageIdSSOSessionEmail)
         {
            return PartialDialogView(null, null, "Sage ID '" + user.SageIdEmail + "' does not correspond to currently signed in Sage ID '" + SageIdHelper.CurrentSageIdSSOSessionEmail + "'", null, true);
         }

         var result = this.SageIdHelper.ChangePassword(new { controller = @"Administration/User", action = @"ChangeSageIDPasswordResult" });

         if (String.IsNullOrEmpty(result))
         {
            string msg;

            lock (this.MvcSession.SyncRoot)
            {
               msg = this.MvcSession[@"SAGEID_Message"]?.ToString();
            }

            return PartialDialogView(null, null, "Changing Sage ID password failed: " + msg, null, true);
         }

         return PartialDialogView(null, null, null, null, false, result);
      }

      public ActionResult ChangeSageIDPasswordResult(string id)
      {
         int userId;

         lock (this.MvcSession.SyncRoot)
         {
            // Reads and clears the id stored by ChangeSageIDPasswordImpl, then redirects back to
            // that user's edit view.
            userId = (int) this.MvcSession[@"ChangingSageIdPasswUserId"];
            this.MvcSession[@"ChangingSageIdPasswUserId"] = null;
         }

         SageIdHelper.ChangePasswordResult(id);

         return this.RedirectToAction(userId, @"Edit");
      }

      public ActionResult UnregisterCurrentSageID()
      {
         return UnregisterSageIDImpl(CURRENT_USER_ID);
      }

      public ActionResult UnregisterSageID(int id)
      {
         return UnregisterSageIDImpl(id);
      }

      private ActionResult UnregisterSageIDImpl(int id)
      {
         var user = GetUser(id);

         if (String.IsNullOrEmpty(user.SageIdEmail))
         {
            return PartialDialogView(null, null, "User '" + user.Code + "' does not have corresponding Sage ID", null, true);
         }

         // Fails when no identity id is returned, or when a non-empty id cannot be unregistered.
         // An id equal to Guid.Empty skips the Unregister call but still clears the local email
         // below.
         var identityId = this.SageIdHelper.GetIdentityId(user.SageIdEmail);

         if (!identityId.HasValue || (identityId != Guid.Empty && !this.SageIdHelper.Unregister(identityId.Value)))
         {
            string msg;

            lock (this.MvcSession.SyncRoot)
            {
               msg = this.MvcSession[@"SAGEID_Message"]?.ToString();
            }

            return PartialDialogView(null, null, SR.UnregisteringSageIdFailed + @": " + msg, null, false);
         }

         // Passes the already loaded user, so UpdateSageId does not query it again; a null sageId
         // clears the mapping.
         this.UpdateSageId(id, null, user);

         return PartialDialogView(null, null, SR.UnregisteringSageIdSucceeded, null, true);
      }

      private static int GetId(int id)
      {
         return CURRENT_USER_ID == id ? IocContainer.Get<IUserSession>().CurrentUserId : id;
      }

      private static User GetUser(int id)
      {
         User usr = null;

         // Functional right checks are switched off only for the current-user sentinel, so a user
         // can always load their own record. Explicit ids go through normal checks.
         DoWithNoFuncRightCheck(CURRENT_USER_ID == id, rep => usr = rep.Get(GetId(id), EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations));

         return (usr);
      }

      private void UpdateSageId(int id, string sageId, User user = null)
      {
         // Runs inside the right-check scope and a single transaction, which covers both the
         // duplicate lookup and the update.
         DoWithNoFuncRightCheck(CURRENT_USER_ID == id, rep =>
         {
            this.ControllerHelper.DoInTransaction(() =>
            {
               // If another user already holds this email, the method returns without saving. A
               // null sageId skips this check and always clears the mapping.
               if (sageId != null && rep.BySageIdEmail(sageId)?.Entity != null)
                  return;

               if (user == null)
                  user = rep.Get(GetId(id), EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);

               user.SageIdEmail = sageId;
               rep.Update(user);
            });
         });
      }

      private static void DoWithNoFuncRightCheck(bool disableFuncRightCheck, Action<IUserRepository> func)
      {
         IDisposable rightChecking = null;

         if (disableFuncRightCheck)
         {
            // The returned handle restores right checking when disposed; the finally block
            // disposes it even if func throws.
            rightChecking = IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck();
         }

         try
         {
            func(IocContainer.Get<IUserRepository>());
         }
         finally
         {
            rightChecking?.Dispose();
         }
      }

      private RedirectToRouteResult RedirectToAction(int id, string action, string currentUserAction = null)
      {
         // When no action is given, the current-user case falls back to the signed-in user's card
         // (UserCurrent's EditCurrent). Other ids go to the given action with the id.
         currentUserAction = currentUserAction == null ? @"EditCurrent" : currentUserAction;

         if (CURRENT_USER_ID != id)
         {
            return RedirectToAction(action, new
            {
               id
            });
         }
         else
         {
            return base.RedirectToAction(currentUserAction, @"UserCurrent");
         }
      }

      protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
      {
         int? x = base.GetActionsAvailability(entity, defaultAvailability, actionName);
         EntityWithExtenders<User, int> user = entity as EntityWithExtenders<User, int>;

         // Only the plain edit availability is extended, and it gains one of the map or mapped
         // bits. Example: 4 with no email gives 4|8 = 12. A mapped email that matches the current
         // session gives 4|16|32 = 52. Any other base value is returned unchanged.
         if (x.HasValue && user?.Entity != null && (x == EDIT_AVAILABILITY))
         {
            x |= (String.IsNullOrEmpty(user.Entity.SageIdEmail) ? SAGEID_MAP_ACTIONS : SAGEID_MAPPED_ACTIONS);

            if (!string.IsNullOrEmpty(user.Entity.SageIdEmail) && user.Entity.SageIdEmail == SageIdHelper.CurrentSageIdSSOSessionEmail)
            {
               x |= SAGEID_CURRENT_ACTIONS;
            }
         }

         return (x);
      }

      protected override object GetEntityForClone(int id)
      {
         // A clone keeps the source's data but not its identity-specific fields. The email mapping
         // and FcsCode are cleared, and the password field is preset as for a new user.
         var user = (EntityWithExtenders<User, int>) base.GetEntityForClone(id);
         user.Entity.OldPassword = PWDFORNEW;
         user.Entity.SageIdEmail = null;
         user.Entity.FcsCode = null;
         return (user);
      }

      #region ValidatorConfiguration
      public override void ConfigSecurity(ConfigurationExpression configurator)
      {
         if (configurator == null)
            throw new ArgumentNullException(nameof(configurator));

         base.ConfigSecurity(configurator);

         // The four id-taking Sage ID actions require the same permission as IRepository<User,
         // int>.Update. The 0 arguments only identify the methods.
         foreach (var ex in new System.Linq.Expressions.Expression<Func<UserController, object>>[] { x => x.MapToExistingSageID(0), x => x.MapToNewSageID(0), x => x.ChangeSageIDPassword(0), x => x.UnregisterSageID(0) })
         {
            configurator.For<UserController>(ex).TheSameAsRepositoryMethod<IRepository<User, int>>(x => x.Update(0));
         }
      }
      #endregion

   }

   [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None, false, null, "*", 100)]
   public class UserCurrentController : BaseUserController<UserViewModelConfiguratorCurrent>
   {
      public UserCurrentController(Lazy<IBaseEditControllerHelper<User, User, int>> controllerHelper) : base(controllerHelper)
      {
      }

      protected override IAsyncResult BeginExecute(System.Web.Routing.RequestContext requestContext, AsyncCallback callback, object state)
      {
         // Grants Read and Create rights on User only while base.BeginExecute runs; the using
         // scope ends when it returns.
         using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<User>(SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst))
         {
            return base.BeginExecute(requestContext, callback, state);
         }
      }

      /// <summary>The signed-in user's card (the layout's personal account settings), posted back to EditCurrent.</summary>
      public ActionResult EditCurrent()
      {
         return Edit(IocContainer.Get<IUserSession>().CurrentUserId);
      }

      [HttpPost]
      public ActionResult EditCurrent(EntityWithExtenders<User, int> userWE)
      {
         if (userWE == null)
         {
            throw new ArgumentNullException(nameof(userWE));
         }

         var userId = IocContainer.Get<IUserSession>().CurrentUserId;
         var user = userWE.Entity;

         // A posted card can only change the signed-in user; any other Id gets a 403.
         if (userId != user.Id)
         {
            throw new HttpException(403, String.Empty);
         }

         using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
         {
            // Loads the stored user and copies a fixed set of fields onto it. Name, Email and
            // Description are always copied, so other posted fields never reach the saved entity.
            var editedUserWE = IocContainer.Get<IUserRepository>().GetWithExtenders(user.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            var editedUser = editedUserWE.Entity;

            editedUser.Description = user.Description;
            editedUser.Name = user.Name;
            editedUser.Email = user.Email;

            // Password fields are copied only when an old or new password was entered; otherwise
            // the stored password values stay as they are.
            if (!string.IsNullOrEmpty(user.OldPassword) || !string.IsNullOrEmpty(user.NewPassword))
            {
               editedUser.OldPassword = user.OldPassword;
               editedUser.NewPassword = user.NewPassword;
               editedUser.NewPassword2 = user.NewPassword2;
            }

            // The group profile is copied only when both the stored and the posted entity carry a
            // UserTechInfo extender.
            if (editedUserWE.Extenders[typeof(UserTechInfo)] is UserTechInfo storedUserTechInfo && userWE.Extenders[typeof(UserTechInfo)] is UserTechInfo userTechInfo)
            {
               storedUserTechInfo.GrpPrfl = userTechInfo.GrpPrfl;
            }

            var redirectUrl = GetRedirect(null);

            if (this.ModelState.IsValid)
            {
               // A valid post saves the merged stored entity. An invalid one re-renders the posted
               // userWE with the current-user configurator and the redirect URL.
               return Edit(editedUser.Id, editedUserWE);
            }
            else
            {
               this.ViewData["VMConfiguratorType"] = typeof(UserViewModelConfiguratorCurrent);
               this.ViewData["RedirectUrl"] = redirectUrl;

               return GetValidatedView(userWE);
            }
         }
      }
   }
}
