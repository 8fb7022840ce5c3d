/*
 * Provides the transaction-date variant of cash-flow balance impact processing. It exposes TrnDate
 * as the date property, both as an expression and as a PropertyPathInfo built from it. It prepares
 * cube data by passing the requested accounts, date range, inclusion flag and statuses to the
 * repository resolved from the IoC container.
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
	public class BalanceImpact2CfDataProcessingT : BalanceImpact2CfDataProcessingBase
	{
		/// <summary>
		/// Both static fields are initialized in declaration order, so this expression exists
		/// before the path info below is built from it.
		/// </summary>
		private static readonly Expression<Func<CashFlowBalanceImpact2I, object>> _datePropExpression = entity => entity.TrnDate;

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
		/// A null parameter throws before the repository is resolved, so nothing is prepared for
		/// it.
		/// </summary>
		protected override void PrepareData(DataForCube prm)
		{
			// ReSharper disable once UseNegatedPatternMatching
			if (prm != null == false)
			{
				throw new ArgumentNullException("prm");
			}
			IAccountCfBalanceRepository repository = IocContainer.Get<IAccountCfBalanceRepository>();
			// Uses the TransFlow balance type, paired with TrnDate, where the V variant pairs ValueFlow
			// with ValueDate.
			repository.PrepareImapactsForCube2(BalTypeCashCf.TransFlow, prm.AccIds, prm.FromDate, prm.ToDate, prm.IsNotForAccIds, prm.Statuses);
		}
	}
}
