using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Transactions.Term
{
	public abstract class TermTrnConfiguration<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
		: EntityConfiguration<TTrnVM>, ITrnWithScheduleConfiguration<TTrnVM>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
		where TTrnVM : TTrn
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
	{

		#region Props


		#endregion


		#region Methods

		/// <summary>
		/// The class-level attribute comes first, so only properties marked explicitly below take
		/// part in batch updates.
		/// </summary>
		protected override void Initialize()
		{
			AddCustomAttribute(new IncludeToBatchUpdateExplicitAttribute());
			// The list is read through the virtual getter, so a derived configuration's override
			// decides what gets marked.
			foreach (Expression<Func<TTrnVM, object>> e in GetNotUsedInScheduleProps())
			{
				// Each listed property is marked as batch-updatable because changing it does not
				// affect the payment schedule.
				Define(e).SetIncludeToBatchUpdate();
			}
		}

		// * NOTE
		/*
			* Every TermTransaction (not only Loan) has to have this props marked, 
			* since main trn caching lies on this props marking.
			* However, not every Trn has to have some (or any of) props from below, hence we need Overriding in this case:
			* i.e. if TermTrn is going to be inherited by some Investment trn
			* (and its set of props suits what we need) \ If not, 
			* override corresponding properties
		*/

		// BaseTransactionDI.GeneralInfo
		static readonly Expression<Func<TTrnVM, object>>[] _notUsedInScheduleProps = new Expression<Func<TTrnVM, object>>[]
		{
				t => t.GeneralInfo.Folder,
				t => t.GeneralInfo.Portfolio,
				t => t.GeneralInfo.Description,
				t => t.GeneralInfo.Reference,

				t => t.Participants.Intermediary,
				
				// BaseTermTransaction.Interests.MaturityDates
				t => t.Interests.MaturityDates.AccrIntBasis,

				// BaseTermTransaction.Accounts.BankAccounts
				t => t.Accounts.BankAccounts.Initial,
				t => t.Accounts.BankAccounts.Amortization,
				t => t.Accounts.BankAccounts.Interest,
				t => t.Accounts.BankAccounts.Tax,
				t => t.Accounts.BankAccounts.Fee,
				
				// BaseTermTransaction.Accounts.IntercoAccounts
				t => t.Accounts.IntercoAccountsCmp.Initial,
				t => t.Accounts.IntercoAccountsCmp.Amortization,
				t => t.Accounts.IntercoAccountsCmp.Interest,
				t => t.Accounts.IntercoAccountsCmp.Tax,
				t => t.Accounts.IntercoAccountsCmp.Fee,
				t => t.Accounts.IntercoAccountsCntrp.Initial,
				t => t.Accounts.IntercoAccountsCntrp.Amortization,
				t => t.Accounts.IntercoAccountsCntrp.Interest,
				t => t.Accounts.IntercoAccountsCntrp.Tax,
				t => t.Accounts.IntercoAccountsCntrp.Fee,

				// BaseTermTransaction.Accounts.ExternalAccount
				t => t.Accounts.ExternalAccount,

				t => t.FinancialLine,
				t => t.Fees,
				t => t.Penalties
		};

		/// <summary>
		/// Derived transactions override this when some of these properties do not exist on them or
		/// should not be batch-updated.
		/// </summary>
		public virtual IReadOnlyCollection<Expression<Func<TTrnVM, object>>> GetNotUsedInScheduleProps()
		{
			return _notUsedInScheduleProps;
		}

		#endregion

	}
}
