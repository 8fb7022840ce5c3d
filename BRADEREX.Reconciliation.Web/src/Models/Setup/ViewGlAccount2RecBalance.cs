/*
 * Defines a predefined balance view over GlAccount2Rec records, coded by SR.Balance, whose
 * calculated fields come from GlAccount2RecCalcFieldConfig. FillView adds four columns read
 * through Master: code, GL number, currency id and owner code. It then adds two calculated string
 * columns for the balance and the theoretical balance.
 */
namespace BRADEREX.Reconciliation.Web.Models.Setup
{
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.Reconciliation.BL.Setup;
	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using System;
	using System.Linq.Expressions;
	using SR = BRADEREX.Reconciliation.Web.SR;

	[ViewApplicability(Id = "1")]
	public class ViewGlAccount2RecBalance : BasePredefinedView<GlAccount2Rec, EntityViewParameters>
	{
		public ViewGlAccount2RecBalance(string entityPathSuffix)
			: base(entityPathSuffix) { }

		protected override string Code => SR.Balance;

		protected override Type CalcFieldsConfigType =>
			typeof(GlAccount2RecCalcFieldConfig);

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			// The as cast gives null when the supplied config is not a
			// GlAccount2RecCalcFieldConfig, and that null is then passed to both AddCalcColumn
			// calls. CalcFieldsConfigType names the type expected here.
			GlAccount2RecCalcFieldConfig econfig = calcFieldsConfig as GlAccount2RecCalcFieldConfig;

			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.Code);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.GlNumber);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.Currency.Id);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.AccOwner.Code);

			parametersView.AddCalcColumn(
				econfig,
				t => t.BalanceStr);
			parametersView.AddCalcColumn(
				econfig,
				t => t.TheoreticalBalanceStr);
		}
	}
}
