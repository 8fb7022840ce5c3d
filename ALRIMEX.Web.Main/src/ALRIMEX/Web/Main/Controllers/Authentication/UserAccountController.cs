using System;
using System.Security.Principal;
using System.Web.Mvc;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Models.AuthenticationModel;

namespace ALRIMEX.Web.Main.Controllers.Authentication
{
    /// <summary>
    /// Signing in and out and changing one's password, through the membership service (the MiroLin users) and
    /// the forms authentication cookie.
    /// </summary>
    public class UserAccountController : IxnedorBaseController
    {
        public IMembershipService MembershipService { get; set; } = new AccountMembershipService();

        public IFormsAuthenticationService FormsService { get; set; } = new FormsAuthenticationService();

        public ActionResult LogOn(string informationMessages = null)
        {
            ViewData["informationMessages"] = informationMessages;
            return View(new LogOnModel());
        }

        [HttpPost]
        public ActionResult LogOn(LogOnModel model, string returnUrl)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            string userName = null, errorMessage = null;
            if (ModelState.IsValid && MembershipService.ValidateUser(model.UserName, model.Password, false, out userName, out errorMessage))
            {
                FormsService.SignIn(userName, false, null);
                // The rest of this request is the signed-in user's: the log filter binds him to the session's log context
                // here, in a session that can still be written (the grid export's request reads it in a read-only one).
                HttpContext.User = new GenericPrincipal(new GenericIdentity(userName, "Forms"), new string[0]);
                // The user's menu is cached for all his sessions, its entries kept in the session that built it: a new session builds it again.
                Models.TaskModel.MenuModel.ClearUserMenusCache(userName);
                return Url.IsLocalUrl(returnUrl) ? (ActionResult)Redirect(returnUrl) : RedirectToAction("Index", "Home");
            }
            ModelState.AddModelError(string.Empty, errorMessage ?? MiroLin.Tech.BL.SR.InvalidPassword);
            return View(model);
        }

        /// <summary>Also a signed-in cookie whose session has ended, which the sign-in check (AuthCheckFilter) sends here.</summary>
        [SkipAuthCheck]
        public ActionResult LogOff()
        {
            FormsService.SignOut();
            return RedirectToAction("LogOn");
        }

        public ActionResult ChangePassword()
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View(new User());
        }

        /// <summary>The signed-in user's password: OldPassword must be his, NewPassword (as long as the rules ask, equal to NewPassword2) is set.</summary>
        [HttpPost]
        public ActionResult ChangePassword(User model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            try
            {
                if (model.NewPassword != model.NewPassword2)
                    throw new MiroLin.BL.ValidationException(MiroLin.Tech.BL.SR.PasswordsDontMatch);
                if (ModelState.IsValid && MembershipService.ChangePassword(User.Identity.Name, model.OldPassword, model.NewPassword))
                    return RedirectToAction("ChangePasswordSuccess");
                ModelState.AddModelError(string.Empty, MiroLin.Tech.BL.SR.InvalidPassword);
            }
            catch (MiroLin.BL.ValidationException e)
            {
                ModelState.AddModelError(string.Empty, e.Message); // the password rules: its length, its confirmation
            }
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View(model);
        }

        public ActionResult ChangePasswordSuccess()
        {
            return View();
        }
    }
}
