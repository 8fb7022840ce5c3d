/*
 * Provides the value-date variant of cash-flow balance impact processing. It exposes ValueDate as
 * the date property, as an expression and as a PropertyPathInfo, and asks the IoC-resolved
 * repository to prepare ValueFlow impacts. Accounts, date range, inclusion flag and statuses are
 * taken from the cube parameter.
 */
using System;

using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
	public class BalanceImpact2CfDataProcessingV : BalanceImpact2CfDataProcessingBase
	{
		/// <summary>
		/// Declared before the path info so that the static initializer below receives a non-null
		/// expression.
		/// </summary>
		private static readonly Expression<Func<CashFlowBalanceImpact2I, object>> _datePropExpression = entity => entity.ValueDate;

		private static readonly PropertyPathInfo _dateInfoPropPath = new PropertyPathInfo(_datePropExpression);

		public override Expression<Func<CashFlowBalanceImpact2I, object>> DatePropExpression
		{
			get
			{
				return _datePropExpression;
			}
		}

		public override PropertyPathInfo DateInfoPropPath
		{
			get
			{
				return _dateInfoPropPath;
			}
		}

		/// <summary>
		/// Rejects a null parameter before any repository call, so a missing parameter never
		/// reaches the balance preparation.
		/// </summary>
		protected override void PrepareData(DataForCube prm)
		{
			// ReSharper disable once UseNegatedPatternMatching
			if (prm != null == false)
			{
				throw new ArgumentNullException("prm");
			}
			IAccountCfBalanceRepository repository = IocContainer.Get<IAccountCfBalanceRepository>();
			repository.PrepareImapactsForCube2(BalTypeCashCf.ValueFlow, prm.AccIds, prm.FromDate, prm.ToDate, prm.IsNotForAccIds, prm.Statuses);
		}
	}
}
