/*
 * Defines a reconciliation result that matches bank statement entries against general-ledger
 * statement entries, together with its persistence maps, validation, tree ordering, id format,
 * link entities, security rights and formatted amount columns. RcnBnkGlResult fills the generic
 * RcnResultBase with bank entries on side 1 (linked through RcnBnkGl2Bnk) and GL entries on side 2
 * (linked through RcnBnkGl2Gl), and adds an account and a reconciliation date. The validator uses
 * that date as an upper bound for the transaction dates of the linked entries. The rights classes
 * add the cancel rights to the manage-by-user set and fix their display order. The field configs
 * build formatted amount columns once and reuse them for both AllConfigs and the custom display
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Modularity;
using NHibernate;
using NHibernate.Validator.Constraints;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL.Extensions;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Validator.Engine;

namespace BRADEREX.Reconciliation.BL.Data
{
	#region RcnBnkGlResult
	[DisplayResource(typeof(SR)), DisplayEntityName("RcnBnkGlResult", typeof(SR)), ClassId("E5F531E1-8C69-4394-BCDB-5D338A56B9C2")]
	[ExcludeFromBatchUpdate]
	[EntityCategory(typeof(MainDataCategoryRec), EntityUsage.AllPossible)]
	public class RcnBnkGlResult : RcnResultBase<RcnBnkGlResult
		, BnkStatement, long,  RcnBnkGl2Bnk
		, GlStatement,     long,  RcnBnkGl2Gl
		, RcnRule, RcnProcess
		>
	{
		/// <summary>
		/// Account the result is kept under; GetAcc returns this same property through the
		/// IEntityExtender interface.
		/// </summary>
		public virtual Account2Rec Account { get; set; }
		public override IEntityExtender GetAcc()
		{
			return Account;
		}
		/// <summary>
		/// Latest transaction date any linked bank or GL entry may have; RcnBnkGlResultValidator
		/// enforces it.
		/// </summary>
		public virtual DateTime ReconciliationDate { get; set; }

		public RcnBnkGlResult()
		{
		}
	}

	#endregion RcnBnkGlResult

	#region RcnBnkGlResult
	public class RcnBnkGlResultNhibMap : RcnResultBaseNhibMap<RcnBnkGlResult
		, BnkStatement, long,  RcnBnkGl2Bnk
		, GlStatement,     long,  RcnBnkGl2Gl
		, RcnRule, RcnProcess
		>
	{
		/// <summary>
		/// Name handed to the base map; the two link maps below use the same name with an _E1
		/// suffix for the bank side and an _E2 suffix for the GL side.
		/// </summary>
		public RcnBnkGlResultNhibMap() : base("STMBNK2GL") { }
	}

	#endregion RcnBnkGlResult

	#region RcnBnkGlResult
	public class RcnBnkGlResultValidator : RcnResultBaseValidator<RcnBnkGlResult
		, BnkStatement, long,  RcnBnkGl2Bnk
		, GlStatement,     long,  RcnBnkGl2Gl
		, RcnRule, RcnProcess
		>
	{
		/// <summary>
		/// The message is returned as a delegate, so the resource string is read when the message
		/// is used rather than when the validator is built.
		/// </summary>
		protected override Func<string> MessageIfSuchResultExists
		{
			get
			{
				return () => SR.ValidationErrSomeReconciledOrCanceled;
			}
		}

		public RcnBnkGlResultValidator()
		{
			ValidateInstance.By((res, validationContext) =>
			{
				var retVal = true;

				// Collects the TrnDate of every entry on both sides and fails on any date strictly
				// later than ReconciliationDate. For example, bank entries dated the 3rd and 5th
				// with a GL entry on the 4th, checked against a reconciliation date of the 4th,
				// fail because of the 5th. A date equal to the reconciliation date passes, and a
				// result with no entries passes because Any is false. Only one message is added,
				// however many entries are late.
				if (res.Entities1.Select(x => x.Ent.TrnDate).Union(res.Entities2.Select(x => x.Ent.TrnDate)).Any(d => d > res.ReconciliationDate))
				{
					retVal = false;

					validationContext.AddInvalid(SR.ResRcnDateValidationMsg);
				}

				return retVal;
			});
		}
	}
	#endregion RcnBnkGlResult

	#region RcnBnkGlResult
	public class RcnBnkGlResultTreeComparer : RcnResultBaseTreeComparer<RcnBnkGlResult
		, BnkStatement, long,  RcnBnkGl2Bnk
		, GlStatement,     long,  RcnBnkGl2Gl
		, RcnRule, RcnProcess
		>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<RcnBnkGlResult> mainGrp)
		{
			// Rejects a null group before any property is added to it.
			if (mainGrp == null) throw new ArgumentNullException(nameof(mainGrp));

			// Account and ReconciliationDate are added before the base call, so they come ahead of
			// the properties the base adds.
			mainGrp.AddProperty(e => e.Account);
			mainGrp.AddProperty(e => e.ReconciliationDate);

			base.ConfigureMainGrp(mainGrp);
		}
	}
	#endregion RcnBnkGlResult

	public class RcnBnkGlResultConfiguration : EntityConfiguration<RcnBnkGlResult>
	{
		protected override void Initialize()
		{
			// Result numbers use the .NET custom format "00000000", so the id 42 is shown as
			// 00000042.
			this.Define(c => c.ResNum).SetIdIntegralFormat("00000000");
		}
	}


	#region RcnBnkGl2Bnk
	/// <summary>
	/// Link entity that ties one bank statement entry to a bank-to-GL result; EntityUsage.None
	/// keeps it out of the category's usages.
	/// </summary>
	[DisplayResource(typeof(SR)), ClassId("307BCA1F-9A9F-491D-93FD-66973418BEEA")]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryRec), EntityUsage.None)]
	public class RcnBnkGl2Bnk : Ent2Result<BnkStatement, long, RcnBnkGlResult>
	{
	}
	#endregion RcnBnkGl2Bnk

	#region RcnBnkGl2Bnk
	public class RcnBnkGl2BnkNhibMap : Ent2ResultNhibMap<RcnBnkGl2Bnk, BnkStatement, long, RcnBnkGlResult>
	{
		public RcnBnkGl2BnkNhibMap() : base("STMBNK2GL_E1") { }
	}
	#endregion RcnBnkGl2Bnk

	#region RcnBnkGl2Bnk
	public class RcnBnkGl2BnkValidator : Ent2ResultValidator<RcnBnkGl2Bnk, BnkStatement, long, RcnBnkGlResult>
	{
		public RcnBnkGl2BnkValidator()
		{
		}
	}
	#endregion RcnBnkGl2Bnk


	#region RcnBnkGl2Gl
	/// <summary>
	/// Link entity that ties one GL statement entry to a bank-to-GL result, configured the same way
	/// as the bank link.
	/// </summary>
	[DisplayResource(typeof(SR)), ClassId("F70E4284-9131-459E-9D07-34FA04894360")]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryRec), EntityUsage.None)]
	public class RcnBnkGl2Gl : Ent2Result<GlStatement, long, RcnBnkGlResult>
	{
	}
	#endregion RcnBnkGl2Gl

	#region RcnBnkGl2Gl
	public class RcnBnkGl2GlNhibMap : Ent2ResultNhibMap<RcnBnkGl2Gl, GlStatement, long, RcnBnkGlResult>
	{
		public RcnBnkGl2GlNhibMap() : base("STMBNK2GL_E2") { }
	}
	#endregion RcnBnkGl2Gl

	#region RcnBnkGl2Gl
	public class RcnBnkGl2GlValidator : Ent2ResultValidator<RcnBnkGl2Gl, GlStatement, long, RcnBnkGlResult>
	{
		public RcnBnkGl2GlValidator()
		{
		}
	}
	#endregion RcnBnkGl2Gl

	#region RcnBnkGlResultRights
	[ClassId("4C776419-4E69-4BCC-857C-866C34A00AD3")]
	public class RcnBnkGlResultRights : RcnResultRights<RcnBnkGlResult>
	{
		public override string NodeName { get { return SR.ReconciliationRights; } }

		#region ManageByUser

		/// <summary>
		/// Static, so one collection is shared by every instance of this rights class. It is built
		/// on first access from the base rights plus the four listed rights. The base set is passed
		/// as a lambda, so InitRightsCol evaluates it.
		/// </summary>
		private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
		public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
		{
			get
			{
				return _manageByUserRights ?? (_manageByUserRights = FunctionalRightsContainer.InitRightsCol((() => base.ManageByUserRights),
					CreatePreCancelRight.Inst, FinishPreCancelRight.Inst, CancelBankRight.Inst, CancelGLRight.Inst));
			}
		}
		#endregion
	}

	public class RcnBnkGlResultRightsComparer : BaseRightsComparer<RcnBnkGlResultRights>
	{
		protected override void ApplyCustomRule()
		{
			// Each call anchors on the right placed by the call before it. The result is the chain
			// Create, CreateRec, CreatePreRec, FinishPreRec, CancelBank, CancelGL,
			// CreatePreCancel, FinishPreCancel. DeleteRec is placed separately after Update, and
			// the base rules run last.
			InsertAfter(CreateRecRight.Inst, CreateRight.Inst);
			InsertAfter(CreatePreRecRight.Inst, CreateRecRight.Inst);
			InsertAfter(FinishPreRecRight.Inst, CreatePreRecRight.Inst);
			InsertAfter(CancelBankRight.Inst, FinishPreRecRight.Inst);
			InsertAfter(CancelGLRight.Inst, CancelBankRight.Inst);
			InsertAfter(CreatePreCancelRight.Inst, CancelGLRight.Inst);
			InsertAfter(FinishPreCancelRight.Inst, CreatePreCancelRight.Inst);
			InsertAfter(DeleteRecRight.Inst, UpdateRight.Inst);

			base.ApplyCustomRule();
		}
	}

	#endregion RcnBnkGlResultRights

	#region CancelBankRight
	[NotConditionable(Policy.SecPolicy)]
	[CheckTypes(CheckTypes.Entity | CheckTypes.Collection)]
	public class CancelBankRight : CancelEnt1RightBase<CancelBankRight>
	{
		public override string LocalizedName { get { return SR.CancelateBankEntities; } }
		/// <summary>
		/// The description is HTML, with a &lt;br/&gt; break, and names the CreatePreCanceled right
		/// that must be granted alongside this one; CancelGLRight carries the same requirement.
		/// </summary>
		public override string Description { get { return SR.CancelateBankEntities + "<br/>This right must be granted together with [" + MiroLin.Tech.BL.SR.CreatePreCanceled + "] right, for doing cancelation."; } }
	}
	#endregion CancelBankRight

	#region  CancelGLRight
	[NotConditionable(Policy.SecPolicy)]
	[CheckTypes(CheckTypes.Entity | CheckTypes.Collection)]
	public class CancelGLRight : CancelEnt2RightBase<CancelGLRight>
	{
		public override string LocalizedName { get { return SR.CancelateGLEntities; } }
		public override string Description { get { return SR.CancelateGLEntities + "<br/>This right must be granted together with [" + MiroLin.Tech.BL.SR.CreatePreCanceled + "] right, for doing cancelation."; } }
	}
	# endregion CancelGLRight

	#region RcnBnkGlResult
	public class RcnBnkGlResultRightDef : RepositoryFunctionalRightDef<RcnBnkGlResult, long, RcnBnkGlResultRepository, RcnBnkGlResultRights>
	{
	}
	#endregion RcnBnkGlResult

	#region RcnBnkGlResult
	public class RcnBnkGlResultFileConfig : BaseCalcFieldsConfig<RcnBnkGlResult, long, object>
	{
		public IEntityViewColumnConfig DiscrepancyFormatted { get; private set; }
		public IEntityViewColumnConfig TotalBankFormatted { get; private set; }
		public IEntityViewColumnConfig TotalGLFormatted { get; private set; }

		public RcnBnkGlResultFileConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			// Resolved once here and shared by all three columns built below.
			var directionConverter = IocContainer.Get<IReconciliationDirectionConverter>();
			this.DiscrepancyFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGlResult, long>(entity => entity.Discrepancy, entity => entity.IsDiscrepancyDebit
					, entity => entity.Account.Master.Currency, "DiscrepancyFormatted", MiroLin.Tech.BL.SR.TotalDiscrepancy, directionConverter);
			// The bank and GL totals also take IsDiscrepancyDebit as their direction flag, and
			// they pass the extra positional arguments 0, false, false, true, which the
			// discrepancy column leaves at their defaults.
			this.TotalBankFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGlResult, long>(entity => entity.Sum1, entity => entity.IsDiscrepancyDebit
					, entity => entity.Account.Master.Currency, "TotalBankFormatted", SR.Sum1, directionConverter, 0, false, false, true);
			this.TotalGLFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGlResult, long>(entity => entity.Sum2, entity => entity.IsDiscrepancyDebit
					, entity => entity.Account.Master.Currency, "TotalGLFormatted", SR.Sum2, directionConverter, 0, false, false, true);
		}

		/// <summary>
		/// Built on first access from the three columns that the constructor has already set, so
		/// the list always holds all three.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs { get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { this.DiscrepancyFormatted, this.TotalBankFormatted, this.TotalGLFormatted }); } }
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// Cached on first call. Each key is the property path of one formatted column, and
			// every column gets the same formatted-decimal CSS settings.
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
				{
					{ this.DiscrepancyFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
					{ this.TotalBankFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
					{ this.TotalGLFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
				});
		}
		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
	}
	#endregion RcnBnkGlResult

	#region RcnBnkGl2Bnk
	public class RcnBnkGl2BnkFileConfig : BaseCalcFieldsConfig<RcnBnkGl2Bnk, long, object>
	{
		public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }
		public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }

		public RcnBnkGl2BnkFileConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			var directionConverter = IocContainer.Get<IReconciliationDirectionConverter>();
			// CntrvAmountFormatted shows Amount in the currency of the account's master, while
			// TrnAmountFormatted shows TrnAmount in the entry's own TrnCurrency. Both take their
			// direction from the bank entry's IsDebit.
			this.CntrvAmountFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGl2Bnk, long>(entity => entity.Ent.Amount, entity => entity.Ent.IsDebit
					, entity => entity.Ent.Account.Master.Currency, "CntrvAmountFormatted", SR.Amount, directionConverter);
			this.TrnAmountFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGl2Bnk, long>(entity => entity.Ent.TrnAmount, entity => entity.Ent.IsDebit
					, entity => entity.Ent.TrnCurrency, "TrnAmountFormatted", SR.TrnAmount, directionConverter);
		}
		
		/// <summary>
		/// Lazily built from the two columns set in the constructor, following the same pattern as
		/// the result config above.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs { get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { this.CntrvAmountFormatted, this.TrnAmountFormatted }); } }
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// Maps each column's property path to the formatted-decimal CSS settings, built once
			// and reused on later calls.
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
				{
					{ this.CntrvAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
					{ this.TrnAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
				});
		}
		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
	}
	#endregion RcnBnkGl2Bnk
}
