/*
 * Web controller for Account records, built on the generic real-account controller with
 * attachments kept in AccFileStore. It changes only how records start out: both the new-record
 * path and the clone path take the entity the base class prepares and force Active to true.
 */
#region using

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.BL;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;
using MiroLin.BL.EntityUsage;

#endregion

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public class AccountController : RealAccountController<Account, Account, AccountIndexModel, AccountCardModel, AccFileStore, AccountRights, BankAccountIdentifierC>
    {
        #region Constructors

        public AccountController(Lazy<IEntityWithAttachmentsControllerHelper<Account, Account, long, AccFileStore>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion Constructor

        #region Protected virtual methods

        protected override object GetEntityForCreate()
        {
            // The base result is cast to EntityWithExtenders<Account, long>, and any other type
            // throws InvalidCastException. Active is set through AccountBase, so it ends up true
            // whatever the base initialised.
            EntityWithExtenders<Account, long> ent = (EntityWithExtenders<Account, long>)base.GetEntityForCreate();
            ((AccountBase)ent.Entity).Active = true;

            return ent;
        }

        protected override object GetEntityForClone(long id)
        {
            // Whatever Active value the base clone carries for this id is overwritten, so an
            // inactive source record still gives an active clone.
            EntityWithExtenders<Account, long> ent = (EntityWithExtenders<Account, long>)base.GetEntityForClone(id);
            ((AccountBase)ent.Entity).Active = true;

            return ent;
        }

        #endregion Protected virtual methods
    }
}
