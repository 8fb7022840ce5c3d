using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Валидатор Счета ДЕБЕТОР/КРЕДИТОР
	/// </summary>
	public class GlAccount2RecValidator : EntityExtenderValidator<GlAccount2Rec, GlAccount, long>
	{
		#region Конструктор

		public GlAccount2RecValidator()
		{
			// Each check is skipped when the ledger account has no currency or owner, or when no
			// account is linked.
			ValidateInstance.By((glAcc2Rec, validationContext) =>
			{
				var res = true;

				// Проверяем совпадение валют ГСС и связанного с ним 2го счёта
				if (glAcc2Rec.Master.Currency != null && glAcc2Rec.Account != null && glAcc2Rec.Account.Master.Currency.Id != glAcc2Rec.Master.Currency.Id)
				{
					res = false;
					validationContext.AddInvalid<GlAccount2Rec, GeneralSetup.BL.Currency>(SR.CurrencyBankAndGLmustBeEqual, account => account.Master.Currency);
				}

				// Проверяем совпадение компаний ГСС и связанного с ним 2го счёта
				if (glAcc2Rec.Master.AccOwner != null && glAcc2Rec.Account != null && glAcc2Rec.Account.Master.AccOwner.Id != glAcc2Rec.Master.AccOwner.Id)
				{
					res = false;
					validationContext.AddInvalid<GlAccount2Rec, Company>(SR.BankAndGLAccSameCompany, account => account.Master.AccOwner);
				}
				return res;
			});
		}

		#endregion
	}
}
