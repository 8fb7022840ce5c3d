/*
 * Defines the account group card: Code, Description and the two member collections go into one
 * responsive-grid group captioned "Entities", ordered by the _index field in the sequence they are
 * defined.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.AccountGroup
{
	public class AccountGroupVmConfigurator : ViewModelConfigurator<BRADEREX.GeneralSetup.BL.AccountGroup, Int64>
	{
		/// <summary>
		/// Starts at 0 as a field default; Code gets 0, Description 1, Entities 2, and
		/// EntitiesInterco 3 without incrementing, so _index ends at 3.
		/// </summary>
		protected Int32 _index;
		protected PropertyGroup _group;

		public override String GetCaptionId(Object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			this._group = new PropertyGroup(() => "Entities", new ResponsiveGridLayoutBuilder());
			Define(x => x.Entity.Code).SetPropertyOrder(_index++).SetGroup(_group);
			Define(x => x.Entity.Description).SetPropertyOrder(_index++).SetGroup(_group);


			// Members are picked in a multi-select list box typed as a set of Account, and the
			// detail grid follows Account.Groups as the link back to the group.
			Define(e => e.Entity.Entities).SetMultiSelectListBox(typeof(System.Collections.Generic.ISet<BRADEREX.GeneralSetup.BL.Account>)).SetDisplayName(SR.Accounts).SetDetailGrid<BRADEREX.GeneralSetup.BL.Account>(u=>u.Groups).SetPropertyOrder(_index++).SetGroup(_group);
			Define(e => e.Entity.EntitiesInterco).SetMultiSelectListBox(typeof(System.Collections.Generic.ISet<BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount>)).SetDisplayName(BL.SR.IntercoAccount).SetDetailGrid<BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount>(u=>u.Groups).SetPropertyOrder(_index).SetGroup(_group);
		}

	}
}
