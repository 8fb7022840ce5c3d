/*
 * Prepares a financial line read from JSON before it is stored. Each reference on the line, its
 * details and its fees is swapped for whatever the import context returns for it, using a selector
 * such as Id, Code or the master code. Ids on details and fees are set to zero. Details get a link
 * back to the line. Cash flows and the schedule are emptied, so the line leaves this step without
 * either.
 */
namespace RALRENEX.BL.Setup {
	using System;
	using System.Linq.Expressions;
	using MiroLin.Tools;
	using MiroLin.BL;
	using MiroLin.Tech.BL.ExportImport.JSON;
	using BRADEREX.Cash.BL.Setup;
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
	using MiroLin.BL.Serialization;

	public class FinLineJSONImportExportProcessor<TFinLine, TSchedule> : JSONImportExportProcessor<TFinLine, Int64> where TFinLine : BaseFinancialLine<TFinLine, TSchedule> where TSchedule : Data.FinLines.Schedule.FinLineSchedule<TFinLine> {

		/// <summary>
		/// Called once per imported line. The line is changed in place and nothing is returned.
		/// </summary>
		protected override void ResolveOrCreateReferencedEntitiesForImport( EntityWithExtenders<TFinLine, Int64> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, MiroLin.Tech.BL.ExportImport.Excel.ImportContext importContext ) {
			// The context is checked first, so a null context throws even when the entity is also
			// null.
			if ( importContext == null )
				throw new ArgumentNullException( "importContext" );

			// A null entity is skipped without error.
			if ( entityWithExtenders == null )
				return;
			var finLine = entityWithExtenders;

			finLine.Entity.Details.ForEach( i => {
				// The Id is set to zero so the detail no longer carries the identifier it had in
				// the JSON.
				i.Id = 0;
				i.Currency = importContext.ResolveEntity<Currency>( i.Currency, f => f.Id, true );
				i.TrnType = importContext.ResolveEntity<Setup.Transaction.DITransactionType>( i.TrnType, f => f.Code, true );
				i.QP = importContext.ResolveEntity<QuotationPlace>( i.QP, f => f.Code, true );
				i.Company = importContext.ResolveEntity<Setup.Parties.Company2DI>( i.Company, f => f.Master.Code, c => c.MasterCode );
				i.Counterparty = importContext.ResolveEntity<Setup.Parties.PartyBase2DI>( i.Counterparty, f => f.Master.Code, c => c.MasterCode );
				// Points the detail back at the line being imported.
				i.FinancialLine = finLine.Entity;
				// Transactions are keyed by their transaction number, and null goes where other
				// calls pass a second selector.
				importContext.ResolveCollection( i, e => e.Transactions, f => f.GeneralInfo.TrnNumber, null );
			} );
			finLine.Entity.Fees.ForEach( i => {
				// Fees get the same zeroed Id as details.
				i.Id = 0;
				i.Ccy = importContext.ResolveEntity<Currency>( i.Ccy, f => f.Id, true );
				i.Account = importContext.ResolveEntity<Setup.Accounts.Account2DI>( i.Account, f => f.Master.Code, c => c.MasterCode );
				i.BudgetCode = importContext.ResolveEntity<BudgetCode>( i.BudgetCode, f => f.Code, true );
				i.FlowCode = importContext.ResolveEntity<FlowCode>( i.FlowCode, f => f.Code, true );
				i.QP = importContext.ResolveEntity<QuotationPlace>( i.QP, f => f.Code, true );
			} );
			finLine.Entity.Rates.VarRate = importContext.ResolveEntity<IndexRate>( finLine.Entity.Rates.VarRate, c => c.Code, true );
			finLine.Entity.Currency = importContext.ResolveEntity<Currency>( finLine.Entity.Currency, c => c.Id, true );
			finLine.Entity.CounterpartyBank = importContext.ResolveEntity<Setup.Parties.Bank2DI>( finLine.Entity.CounterpartyBank, c => c.Master.Code, c => c.MasterCode );
			// The line's companies, counterparty branches and accounts are all matched by master
			// code.
			importContext.ResolveCollection( finLine.Entity, e => e.Companies, f => f.Master.Code, f => f.MasterCode );
			importContext.ResolveCollection( finLine.Entity, e => e.CounterpartyBranches, f => f.Master.Code, f => f.MasterCode );
			importContext.ResolveCollection( finLine.Entity, e => e.Accounts, f => f.Master.Code, f => f.MasterCode );
			// The cash flows and the schedule from the JSON are thrown away here, after every
			// reference has been resolved.
			finLine.Entity.CashFlows.Clear();
			finLine.Entity.Schedule.Clear();
		}
	}
}
