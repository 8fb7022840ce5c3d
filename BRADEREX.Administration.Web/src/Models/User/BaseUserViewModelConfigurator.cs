/*
 * Lays out the user card: which properties show, in what order, in which group and on which page,
 * and which SageID card actions are offered. InitializeCustomDisplay places fields on a general
 * page and a contacts page through the shared pageGroup and numbers them with a running order
 * counter. Password and timestamp fields are shown, hidden or skipped depending on read-only mode,
 * insert mode and the active membership provider. InitializeUserActions is for subclasses to call
 * with their actions model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

using BRADEREX.Administration.Web.Controllers;

namespace BRADEREX.Administration.Web.Models.User
{
	public abstract class BaseUserViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<MiroLin.Tech.BL.Users.User, int>
	{
		/// <summary>
		/// Every SetPageToGroup call, here and in subclasses, goes through this one page group.
		/// </summary>
		readonly protected PageGroup pageGroup = new PageGroup(0, true);
		/// <summary>
		/// Running page index: the general page takes its current value and each later page
		/// pre-increments it, so subclasses continue the sequence.
		/// </summary>
		protected int pi;
		protected int i;

		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// With pi at 0, the general page gets index 0 and contacts gets 1.
			var mainPage = new Page(() => SR.GeneralInformation, pi, true);
			var contactsPage = new Page(() => SR.Contacts, ++pi);

			//«Основная информация»

			var i = 0;

			var g1c = new PropertyGroup(() => SR.GeneralInformation);
			Define(e => e.Entity.Code).SetPropertyOrder(i).SetGroup(g1c)
				.SetPageToGroup(pageGroup, mainPage);
			Define(e => e.Entity.Description).SetPropertyOrder(++i).SetGroup(g1c).SetRequired()
				.SetPageToGroup(pageGroup, mainPage);
			Define(e => e.Entity.SageIdEmail).SetPropertyOrder(++i).SetGroup(g1c).SetDisplayName(SR.SageID)
				.SetPageToGroup(pageGroup, mainPage).SetHiddenInput(false, true);

			// The caption is Password for a new user and ChangePassword for an existing one.
			var g1 = new PropertyGroup(IsForInsert ? new Func<string>(() => SR.Password) : new Func<string>(() => SR.ChangePassword), true, null, true, IsForInsert);

			// With this provider the three password fields are hidden in every mode.
			bool isCsMembershipProvider = NNMembershipProvider.DefaultProvider is CSMembershipProvider;
			var p1 = Define(e => e.Entity.OldPassword).SetUIHint("Password").SetDisplayName(SR.CurrentPassword);
			var p2 = Define(e => e.Entity.NewPassword).SetUIHint("Password").SetDisplayName(IsForInsert ? SR.Password : SR.NewPassword);
			var p3 = Define(e => e.Entity.NewPassword2).SetUIHint("Password").SetDisplayName(SR.ConfirmPassword);
			// The stored hash is no field of the card (the save keeps the stored one).
			Define(e => e.Entity.PasswordHash).SetToSkip();
			// Worked order: Code 0, Description 1, SageIdEmail 2; on insert NewPassword 3 and
			// NewPassword2 4; on edit OldPassword 3, NewPassword 4, NewPassword2 5; hidden fields
			// take no number.
			if (IsReadOnly || isCsMembershipProvider)
			{
				p1.SetHiddenInput(false, true);
				p2.SetHiddenInput(false, true);
				p3.SetHiddenInput(false, true);
			}
			else if (IsForInsert)
			{
				// A new user has no current password, so only the new and confirm fields are
				// placed.
				p1.SetHiddenInput(false, true);

				p2.SetPropertyOrder(++i)
					.SetGroup(g1)
					.SetPageToGroup(pageGroup, mainPage);

				p3.SetPropertyOrder(++i)
					.SetGroup(g1)
					.SetPageToGroup(pageGroup, mainPage);
			}
			else
			{
				p1.SetPropertyOrder(++i)
					.SetGroup(g1)
					.SetPageToGroup(pageGroup, mainPage);

				p2.SetPropertyOrder(++i)
					.SetGroup(g1)
					.SetPageToGroup(pageGroup, mainPage);

				p3.SetPropertyOrder(++i)
					.SetGroup(g1)
					.SetPageToGroup(pageGroup, mainPage);
			}

			var g2 = new PropertyGroup(() => SR.Information);

			var p5 = Define(e => e.Entity.CreationDateTime).SetPropertyOrder(++i).SetDisplayName(SR.CreationDateTime);
			var p6 = Define(e => e.Entity.ModificationDateTime).SetPropertyOrder(++i).SetDisplayName(SR.ModificationDateTime);
			// Timestamps are shown in the Information group only on a read-only card; otherwise
			// they are hidden but have already taken order numbers.
			if (IsReadOnly)
			{
				p5.SetGroup(g2).SetPageToGroup(pageGroup, mainPage);
				p6.SetGroup(g2).SetPageToGroup(pageGroup, mainPage);
			}
			else
			{
				p5.SetHiddenInput(false, true);
				p6.SetHiddenInput(false, true);
			}

			Define(e => e.Entity.IsLocked).SetPropertyOrder(++i).SetPageToGroup(pageGroup, mainPage);

			Define(e => e.Entity.Name).SetPropertyOrder(++i).SetPageToGroup(pageGroup, contactsPage);
			Define(e => e.Entity.Email).SetPropertyOrder(++i).SetPageToGroup(pageGroup, contactsPage);
			// UserRoles gets an order but no page here.
			Define(e => e.Entity.UserRoles).SetPropertyOrder(++i);
		}

		protected void InitializeUserActions(UserCardActionsModel model)
		{
			// Throws ArgumentNullException before any action is added.
			if (model == null)
			{
				throw new System.ArgumentNullException(nameof(model));
			}

			// All four SageID actions share one sub-group and open a choosing dialog; map actions
			// use availability 8, change password 32 and unregister 16.
			model.AddCardAction<UserController>(c => c.MapToNewSageID(0), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(8)
				.SetSubGroupName(() => SR.SageID).SetDialogChoosing().SetDialogTitle(() => SR.MapToNewSageID).SetDisplayText(() => SR.MapToNewSageID);

			model.AddCardAction<UserController>(c => c.MapToExistingSageID(0), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(8)
				.SetSubGroupName(() => SR.SageID).SetDialogChoosing().SetDialogTitle(() => SR.MapToExistingSageID).SetDisplayText(() => SR.MapToExistingSageID);

			model.AddCardAction<UserController>(c => c.ChangeSageIDPassword(0), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(32)
				.SetSubGroupName(() => SR.SageID).SetDialogChoosing().SetDialogTitle(() => SR.ChangeSageIdPassword).SetDisplayText(() => SR.ChangeSageIdPassword);

			model.AddCardAction<UserController>(c => c.UnregisterSageID(0), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(16)
				.SetSubGroupName(() => SR.SageID).SetDialogChoosing().SetDialogTitle(() => SR.UnregisterSageID).SetDisplayText(() => SR.UnregisterSageID);

		}
	}
}
