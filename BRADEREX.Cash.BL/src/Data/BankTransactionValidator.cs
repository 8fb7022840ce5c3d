/*
 * Applies the shared bank transaction validation rules to BankTransaction, using RcnBnkFlow2Bnk as
 * its reconciliation link type.
 */
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using NHibernate.Validator.Engine;

using NHibernate;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionValidator : BankTransactionValidatorBase<BankTransaction, BankTransaction, RcnBnkFlow2Bnk>
	{
	}
}
