/*
 * Builds the cash flows of a SpotExchange transaction and keeps them in step with it. There is one
 * flow on the initial account in the transaction currency and one on the Cntrv account in that
 * account's currency. When IntercoAccounts is set, there are also up to four interco flows, chosen
 * by IntercoFlowsType and IntercoCcyType. CreateCashFlowsImpl fills an empty flow set once,
 * SyncCashFlowsImpl rewrites the existing flows from the transaction, and OnCashFlowUpdate reacts
 * to a status change on a flow by rewriting the interco flows. Every flow is filled by InitFlow,
 * and the Buy sub-category decides which debit or credit codes each flow takes.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public class SpotExchangeBL : TransactionCashFlowsGeneratorBL<SpotExchange, SpotExchangeGeneralInfo, CashTransactionType>
    {
        public SpotExchangeBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo) : base(cashFlowRepo)
        {
        }

        /// <inheritdoc cref="TransactionCashFlowsGeneratorBL{TTransaction, TGenInfo, TType}.CreateCashFlowsImpl" />
        public override bool CreateCashFlowsImpl(SpotExchange entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The set is the entity's own collection, so flows added here and inside
            // UpdateIntercoFlows all end up in the single Update call below.
            ISet<CashFlow> cashFlows = entity.CashFlows;
            // Any existing flow means the set was already generated; it is left untouched and true
            // is still returned.
            if (cashFlows.Count > 0)
            {
                return true;
            }
            var flow = CashFlowRepository.CreateNewTemplate();
            UpdateInitialFlow(entity, flow);
            cashFlows.Add(flow);
            flow = CashFlowRepository.CreateNewTemplate();
            UpdateCntrvFlow(entity, flow);
            cashFlows.Add(flow);
            // Interco flows start from an empty list, so every required one is a new template that
            // UpdateIntercoFlows adds to entity.CashFlows, the same set as cashFlows.
            if (entity.Properties.IntercoAccounts)
            {
                UpdateIntercoFlows(entity, new List<CashFlow>());
            }
            CashFlowRepository.Update(cashFlows);
            return true;
        }

        /// <inheritdoc cref="TransactionCashFlowsGeneratorBL{TTransaction, TGenInfo, TType}.SyncCashFlowsImpl" />
        public override void SyncCashFlowsImpl(SpotExchange entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            // For Buy, the initial flow is the non-interco flow with IsDebit false and the Cntrv
            // flow is the one with IsDebit true; any other sub-category swaps the roles.
            var isBuy = entity.GeneralInfo.Type.SubCategory == CashTransactionSubCategory.Buy;
            // If no non-interco flow matches, FirstOrDefault yields null and InitFlow throws
            // ArgumentNullException.
            var flow = entity.CashFlows.FirstOrDefault(x => !x.Account.IsIntercoAccount() && x.IsDebit != isBuy);
            UpdateInitialFlow(entity, flow);
            flow = entity.CashFlows.FirstOrDefault(x => !x.Account.IsIntercoAccount() && x.IsDebit == isBuy);
            UpdateCntrvFlow(entity, flow);
            // Runs after both main flows are reset to Confirmed, so GetIntercoFlowStatus returns
            // Actual only if another flow is still Actual.
            SyncIntercoFlows(entity, entity.CashFlows, skipUpdate);
            // With skipUpdate set, changes stay on the entity's collection and nothing is written
            // to the repository here.
            if (!skipUpdate)
            {
                CashFlowRepository.Update(entity.CashFlows);
            }
        }

        /// <summary>
        /// Инициализация первоначального потока
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="flow"></param>
        protected static void UpdateInitialFlow(SpotExchange entity, CashFlow flow)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Buy takes the credit side of the transaction type (CrFlow, CrBudg, CrDscr) and any
            // other sub-category takes the debit side. The description falls back to
            // GeneralInfo.Description when the type gives none.
            var isBuy = entity.GeneralInfo.Type.SubCategory == CashTransactionSubCategory.Buy;
            InitFlow(flow, entity.Participants.InitialAccount, isBuy ? entity.GeneralInfo.Type.CrFlow : entity.GeneralInfo.Type.DbFlow, isBuy ? entity.GeneralInfo.Type.CrBudg : entity.GeneralInfo.Type.DbBudg, entity.Properties.TrnCcy, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.TrnAmount, CashFlowStatus.Confirmed, isBuy ? entity.GeneralInfo.Type.CrDscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.DbDscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
        }

        /// <summary>
        /// Инициализация второго потока
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="flow"></param>
        protected static void UpdateCntrvFlow(SpotExchange entity, CashFlow flow)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Mirrors UpdateInitialFlow: Buy takes the debit side here. The currency comes from
            // the Cntrv account's Master rather than a transaction property, and the amount is
            // CntrvAmount.
            var isBuy = entity.GeneralInfo.Type.SubCategory == CashTransactionSubCategory.Buy;
            InitFlow(flow, entity.Participants.CntrvAccount, isBuy ? entity.GeneralInfo.Type.DbFlow : entity.GeneralInfo.Type.CrFlow, isBuy ? entity.GeneralInfo.Type.DbBudg : entity.GeneralInfo.Type.CrBudg, entity.Participants.CntrvAccount.Master.Currency, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.CntrvAmount, CashFlowStatus.Confirmed, isBuy ? entity.GeneralInfo.Type.DbDscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.CrDscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
        }

        /// <summary>
        /// Инициализация данных потока
        /// </summary>
        /// <param name="flow">Выходной поток</param>
        /// <param name="acc">Счёт</param>
        /// <param name="flowCode">Код потока</param>
        /// <param name="budgetCode">Код бюджета</param>
        /// <param name="trnCcy">Валюта</param>
        /// <param name="trnDate">Дата сделки</param>
        /// <param name="deliveryDate">Дата поставки</param>
        /// <param name="trnAmount">Сумма сделки</param>
        /// <param name="status">Статус потока</param>
        /// <param name="description">Описание</param>
        /// <param name="origin"></param>
        /// <param name="reference">Референс обрабатываемой транзакции</param>
        protected static void InitFlow(CashFlow flow, Account2Cash acc, FlowCode flowCode, BudgetCode budgetCode, Currency trnCcy, DateTime trnDate, DateTime deliveryDate, decimal trnAmount, CashFlowStatus status, string description, IOriginInstance origin, string reference)
        {
            if (flow == null)
            {
                throw new ArgumentNullException(nameof(flow));
            }
            // Every field is overwritten on each call, so a reused flow ends up the same as a
            // freshly created one for these fields.
            flow.Account = acc;
            flow.TrnCurrency = trnCcy;
            flow.FlowCode = flowCode;
            flow.Status = status;
            flow.TrnDate = trnDate;
            // The value date is derived from the delivery date per flow code and account; a null
            // code or account passes a null id.
            flow.ValueDate = IocContainer.Get<IAvailabilityConditionRepository>().GetValueDate(deliveryDate, flowCode?.Id, acc?.Id);
            flow.TrnAmount = trnAmount;
            // Amount starts equal to TrnAmount, in the transaction currency.
            flow.Amount = trnAmount;
            flow.Description = description;
            flow.Origin = new CashFlowOrigin(origin);
            flow.Reference = reference;
            flow.BudgetCode = budgetCode;
        }

        /// <inheritdoc cref="CashFlowsGeneratorBL{TEntity}.OnCashFlowInitialize"/>
        public override void OnCashFlowInitialize(ICashFlowInitializer cashFlowInitializer, CashFlow cashFlow, bool isEntityTransient, IList<string> dirtyProperties, out string[] skipInitializationForProperties)
        {
            // ValueDate инициализируется в конкретной реализации сущности
            skipInitializationForProperties = new[] { nameof(cashFlow.ValueDate) };
        }

        #region Interco flows sync logic...
        private void SyncIntercoFlows(SpotExchange entity, ISet<CashFlow> cashFlows, bool skipUpdate = false)
        {
            // Interco flows here are those whose account yields an interco account. The list is a
            // copy, so UpdateIntercoFlows can strike reused flows from it.
            var intercoFlows = cashFlows.Where(cf => cf.Account.GetIntercoAccount() != null).ToList();
            if (entity.Properties.IntercoAccounts)
            {
                UpdateIntercoFlows(entity, intercoFlows);
            }
            else if (intercoFlows.Count > 0)
            {
                // Turning IntercoAccounts off removes every existing interco flow, and deletion
                // follows skipUpdate.
                RemoveIntercoFlows(entity, intercoFlows, skipUpdate);
            }
        }

        private void RemoveIntercoFlows(SpotExchange entity, IEnumerable<CashFlow> intercoFlows, bool skipUpdate = false)
        {
            // Copying first lets the loop remove items from entity.CashFlows even when the input
            // is a query over that set.
            var flows = intercoFlows.ToList();
            foreach (var cashFlow in flows)
            {
                // The origin is reset to ManualCreated before the flow is detached from the
                // transaction.
                cashFlow.Origin = new CashFlowOrigin(StatementOriginCash.ManualCreated);
                entity.CashFlows.Remove(cashFlow);
            }

            // When deletion is skipped, the flows are only detached from the entity.
            if (!skipUpdate)
            {
                CashFlowRepository.Delete(flows);
            }
        }

        /// <summary>
        /// Rewrites interco flows in place. Each required flow is looked up by account Id in
        /// intercoFlows: if found, it is reused and struck from the list; otherwise a new one is
        /// created and added to entity.CashFlows. Whatever is left in the list afterwards is no
        /// longer required, so it is removed and deleted. The caller's list is consumed.
        /// </summary>
        private void UpdateIntercoFlows(SpotExchange entity, List<CashFlow> intercoFlows)
        {
            var isBuy = entity.GeneralInfo.Type.SubCategory == CashTransactionSubCategory.Buy;
            CashFlow flow;
            // Company-side flows are made for Both and for a zero IntercoFlowsType. The
            // counterparty block below does not accept zero, so zero means company side only.
            if (entity.Properties.IntercoFlowsType == IntercoFlowsType.Both || entity.Properties.IntercoFlowsType == 0)
            {
                // The initial-currency flow is made for Both or a zero IntercoCcyType, so zero
                // yields no Cntrv-currency flow.
                if (entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || entity.Properties.IntercoCcyType == 0)
                {
                    flow = intercoFlows.Find(x => x.Account.Id == entity.Properties.IntercoInitialAccountCmp.Id);
                    if (flow != null)
                    {
                        intercoFlows.Remove(flow);
                    }
                    else
                    {
                        flow = CashFlowRepository.CreateNewTemplate();
                        entity.CashFlows.Add(flow);
                    }
                    // On Buy the company flow uses DebitDevA while the counterparty flow in the
                    // same currency uses CreditDevA, so the two sides post opposite ways.
                    InitFlow(flow, entity.Properties.IntercoInitialAccountCmp, isBuy ? entity.GeneralInfo.Type.DebitDevA.Flw : entity.GeneralInfo.Type.CreditDevA.Flw, isBuy ? entity.GeneralInfo.Type.DebitDevA.Bdg : entity.GeneralInfo.Type.CreditDevA.Bdg, entity.Properties.TrnCcy, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.TrnAmount, GetIntercoFlowStatus(entity, CashFlowStatus.Confirmed), isBuy ? entity.GeneralInfo.Type.DebitDevA.Dscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.CreditDevA.Dscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
                }

                if (entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Cntrv)
                {
                    flow = intercoFlows.Find(x => x.Account.Id == entity.Properties.IntercoCntrvAccountCmp.Id);
                    if (flow != null)
                    {
                        intercoFlows.Remove(flow);
                    }
                    else
                    {
                        flow = CashFlowRepository.CreateNewTemplate();
                        entity.CashFlows.Add(flow);
                    }
                    // The Cntrv-currency flow uses the Cntrv account's currency and CntrvAmount,
                    // with CreditDevB on Buy for the company side.
                    InitFlow(flow, entity.Properties.IntercoCntrvAccountCmp, isBuy ? entity.GeneralInfo.Type.CreditDevB.Flw : entity.GeneralInfo.Type.DebitDevB.Flw, isBuy ? entity.GeneralInfo.Type.CreditDevB.Bdg : entity.GeneralInfo.Type.DebitDevB.Bdg, entity.Participants.CntrvAccount.Master.Currency, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.CntrvAmount, GetIntercoFlowStatus(entity, CashFlowStatus.Confirmed), isBuy ? entity.GeneralInfo.Type.CreditDevB.Dscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.DebitDevB.Dscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
                }
            }

            // Example: IntercoFlowsType Counterparty with IntercoCcyType Cntrv skips the company
            // block and the first branch here. That leaves only the flow on
            // IntercoCntrvAccountCntrp, and any other interco flow still listed is removed below.
            if (entity.Properties.IntercoFlowsType == IntercoFlowsType.Both || entity.Properties.IntercoFlowsType == IntercoFlowsType.Counterparty)
            {
                if (entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || entity.Properties.IntercoCcyType == 0)
                {
                    flow = intercoFlows.Find(x => x.Account.Id == entity.Properties.IntercoInitialAccountCntrp.Id);
                    if (flow != null)
                    {
                        intercoFlows.Remove(flow);
                    }
                    else
                    {
                        flow = CashFlowRepository.CreateNewTemplate();
                        entity.CashFlows.Add(flow);
                    }
                    InitFlow(flow, entity.Properties.IntercoInitialAccountCntrp, isBuy ? entity.GeneralInfo.Type.CreditDevA.Flw : entity.GeneralInfo.Type.DebitDevA.Flw, isBuy ? entity.GeneralInfo.Type.CreditDevA.Bdg : entity.GeneralInfo.Type.DebitDevA.Bdg, entity.Properties.TrnCcy, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.TrnAmount, GetIntercoFlowStatus(entity, CashFlowStatus.Confirmed), isBuy ? entity.GeneralInfo.Type.CreditDevA.Dscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.DebitDevA.Dscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
                }

                if (entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || entity.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Cntrv)
                {
                    flow = intercoFlows.Find(x => x.Account.Id == entity.Properties.IntercoCntrvAccountCntrp.Id);
                    if (flow != null)
                    {
                        intercoFlows.Remove(flow);
                    }
                    else
                    {
                        flow = CashFlowRepository.CreateNewTemplate();
                        entity.CashFlows.Add(flow);
                    }
                    InitFlow(flow, entity.Properties.IntercoCntrvAccountCntrp, isBuy ? entity.GeneralInfo.Type.DebitDevB.Flw : entity.GeneralInfo.Type.CreditDevB.Flw, isBuy ? entity.GeneralInfo.Type.DebitDevB.Bdg : entity.GeneralInfo.Type.CreditDevB.Bdg, entity.Participants.CntrvAccount.Master.Currency, entity.Properties.TrnDate, entity.Properties.DeliveryDate, entity.Properties.CntrvAmount, GetIntercoFlowStatus(entity, CashFlowStatus.Confirmed), isBuy ? entity.GeneralInfo.Type.DebitDevB.Dscr ?? entity.GeneralInfo.Description : entity.GeneralInfo.Type.CreditDevB.Dscr ?? entity.GeneralInfo.Description, StatementOriginCash.SpotExchange, entity.GeneralInfo.Reference);
                }
            }

            // This removal always deletes through the repository, whatever skipUpdate the caller
            // of SyncCashFlowsImpl passed.
            if (intercoFlows.Count > 0)
            {
                RemoveIntercoFlows(entity, intercoFlows);
            }
        }

        /// <summary>
        /// Если хоть один из потоков активен, то все будут активны, иначе будет заданное состояние
        /// </summary>
        private static CashFlowStatus GetIntercoFlowStatus(SpotExchange entity, CashFlowStatus defaultStatus)
        {
            // The check spans every flow of the transaction, main flows included, and runs anew
            // before each interco flow is filled.
            return entity.CashFlows.Any(x => x.Status == CashFlowStatus.Actual) ? CashFlowStatus.Actual : defaultStatus;
        }
        #endregion

        /// <inheritdoc cref="TransactionCashFlowsGeneratorBL{TTransaction, TGenInfo, TType}.OnCashFlowUpdate" />
        public override void OnCashFlowUpdate(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new ArgumentNullException(nameof(cashFlow));
            }
            // Обновляем дату выдачи и статус только, когда возникают эти изменения
            if (!IocContainer.Get<ISessionHelper>().IsDirtyProperty(cashFlow, nameof(cashFlow.Status)))
            {
                return;
            }
            // The generator may be a lazy-loading proxy; UnProxy yields the concrete object for
            // the cast.
            var swap = (SpotExchange)((object)cashFlow.Generator).UnProxy();
            // Here interco flows are those whose account's Master is marked IsInterco; they become
            // the reuse list for UpdateIntercoFlows.
            var intercoFlows = swap.CashFlows.Where(x => x.Account.Master.IsInterco).ToList();
            // A transaction without interco flows has nothing to propagate the status to.
            if (intercoFlows.Count == 0)
            {
                return;
            }

            // The context marks the edits below as caused by a cash-flow update and ends when the
            // using block is disposed. Because GetIntercoFlowStatus sees the changed status, one
            // flow turning Actual makes every interco flow Actual.
            using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
            {
                UpdateIntercoFlows(swap, intercoFlows);
            }
        }
    }
}
