/*
 * Defines a predefined dashboard view over DI transactions, identified by a localized code.
 * FillView fills the supplied view parameters in a fixed order. It first adds nine display
 * columns, one of which counts attached comments. It then groups rows by transaction currency and
 * sorts them by renegotiation group, start date and company code.
 */
using System;
using Newtonsoft.Json;

using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL;
using MiroLin.BL;

namespace RALRENEX.Web.Models.Transactions
{
	[ViewApplicability(Id = "3")]
	public class BaseDITransactionViewDashboard : BasePredefinedView<BaseTransactionDI, EntityViewParameters>
	{
		public BaseDITransactionViewDashboard(string entityPathSuffix) : base(entityPathSuffix) { }

		protected override string Code => SR.TrnPredefinedViewForDashboard;

		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
		{
			// A null parameter set is rejected up front, before any column is added.
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			// Caption for the financial line column, built from two localized strings joined by a
			// space; only that column receives it.
			string financialUnitAmountDescription = $"{BL.SR.CreditLine} {MiroLin.BL.SR.Description}";


			//Main columns:
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.GeneralInfo.TrnNumber);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.StartDate);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.EndDate);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Participants.Company.Master.Code);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.TrnCcy.Id);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.TrnAmount);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.RenegotiationType);
			parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.FinancialLine.FinancialLine.Description, financialUnitAmountDescription);
			// Counts the comment entries per row through the Count aggregate, and passes no custom
			// caption.
			parametersView.AddColumn<MiroLin.Tech.BL.Comments.EntityComment, long>(entity => entity.Id, null, AggregateFunction.Count);
			


			parametersView.AddGrouping<BaseTransactionDI, long>(entity => entity.Properties.TrnCcy.Id);
			parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.RenegotiationGroup);
			parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.Properties.StartDate);
			parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.Participants.Company.Master.Code);
			
		}
	}
}
