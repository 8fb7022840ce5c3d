/*
 * Fills in defaulted CashFlow properties when an entity is initialized, choosing how much to set
 * from the active operation contexts. InitializeImpl first lets the flow's generator, if any, name
 * extra properties to skip. In edit-worksheet, reconciliation or manual-generation contexts it
 * then only fills a missing value date. Otherwise it derives IsDebit, the budget code and the
 * value date, and last the rate properties through CashFlowCountervalueCalculator, which reads the
 * IsDebit set earlier. The repositories are created lazily and released by Dispose.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityInitialization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class InitializableCashFlowBL : InitializableEntityBLBase<CashFlow, long>, ICashFlowInitializer, IDisposable
    {
        #region Const

        /// <summary>
        /// Property groups passed to the initialization helper: _props1 for the budget code,
        /// _props2 and _props3 for the value date; _props3 lists the inputs the value date is
        /// computed from.
        /// </summary>
        private static readonly string[] _props1 = new[] {nameof(CashFlow.BudgetCode), nameof(CashFlow.Generator)};
        private static readonly string[] _props2 = {nameof(CashFlow.ValueDate), nameof(CashFlow.Generator)};
        private static readonly string[] _props3 = {nameof(CashFlow.TrnDate), nameof(CashFlow.FlowCode), nameof(CashFlow.Account)};

        #endregion

        private Lazy<IBudgetCodeSubstitutionRuleRepository> _substitutionRepo;
        private Lazy<IAvailabilityConditionRepository> _availabilityConditionRepo;
        /// <summary>
        /// Unlike the two repositories, the operation context is not injected; it is resolved from
        /// the container on first use.
        /// </summary>
        private Lazy<IOprnContext> _oprnContext = new Lazy<IOprnContext>(() => IocContainer.Get<IOprnContext>());

        protected IBudgetCodeSubstitutionRuleRepository SubstitutionRepo => _substitutionRepo.Value;

        protected IAvailabilityConditionRepository AvailabilityConditionRepo => _availabilityConditionRepo.Value;

        protected IOprnContext OprnContext => _oprnContext.Value;

        public InitializableCashFlowBL(Lazy<IBudgetCodeSubstitutionRuleRepository> substitutionRepo, Lazy<IAvailabilityConditionRepository> availabilityConditionRepo)
        {
            _substitutionRepo = substitutionRepo;
            _availabilityConditionRepo = availabilityConditionRepo;
        }

        /// <summary>
        /// Only lazies whose value was created are dropped. After Dispose, reading a dropped
        /// repository or context throws NullReferenceException, so the instance must not be used
        /// again.
        /// </summary>
        public void Dispose()
        {
            if (_substitutionRepo.IsValueCreated)
            {
                _substitutionRepo = null;
            }
            if (_availabilityConditionRepo.IsValueCreated)
            {
                _availabilityConditionRepo = null;
            }
            if (_oprnContext.IsValueCreated)
            {
                _oprnContext = null;
            }
        }

        protected override void InitializeImpl(CashFlow entity, bool isEntityTransient, IList<string> dirtyProps)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            string[] additionalSkipInitializationForProps = null;

            if (entity.Generator != null)
            {
                // GetTypeUnproxied makes the lookup use the generator's real type rather than a
                // proxy type.
                var generator = CashFlowsGeneratorBLHlp.GetFor(entity.Generator.GetTypeUnproxied());
                generator.OnCashFlowInitialize(this, entity, isEntityTransient, dirtyProps, out additionalSkipInitializationForProps);
            }
            if (OprnContext.IsContextActive(CashFlowModificationContext.EditCPW) || OprnContext.IsContextActiveByType(typeof(ReconciliationContext)) ||
                OprnContext.IsContextActive<CashReconciliationContext>(CashReconciliationContext.ManualGeneration))
            {
                //valueDate have to be set always when account balance is affected (i.e. type = CashPositionWorksheet) or when reconciliation occurs
                if (entity.ValueDate.Date == default(DateTime))
                {
                    // In these contexts only a missing value date (date part equal to default) is
                    // filled, and IsToSetValueDate can still block it. IsDebit, the budget code
                    // and the rate properties are left untouched.
                    SetValueDate(entity, isEntityTransient, dirtyProps, additionalSkipInitializationForProps);
                }
                return;
            }
            if (!FileImportContextHelper.IsImportContextActive)
            {
                // IsDebit is not derived during file import. Otherwise a flow code whose
                // subcategory direction is Debit gives true, and a missing flow code or
                // subcategory gives false.
                if (InitializableBLHelper.IsPropertyToBeInitialized(entity.IsDebit, nameof(entity.IsDebit), isEntityTransient, dirtyProps, false, additionalSkipInitializationForProps))
                {
                    entity.IsDebit = entity.FlowCode?.FlowSubcategory?.Direction == TrxDirection.Debit;
                }
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.BudgetCode, _props1, isEntityTransient, dirtyProps, null, additionalSkipInitializationForProps))
            {
                // The budget code comes from the substitution rules for this entity, when the
                // helper decides from _props1, the dirty list and the skip list that it needs
                // initializing.
                entity.BudgetCode = SubstitutionRepo.GetDefaultBudgetCode(entity);
            }

            SetValueDate(entity, isEntityTransient, dirtyProps, additionalSkipInitializationForProps);

            //Do nothing in transaction edit (which initializes all properties)
            if (OprnContext.IsContextActive(TransactionModificationContext.Edit))
            {
                return;
            }

            // isDebit follows entity.IsDebit, which is set above.
            CashFlowCountervalueCalculator.SetRateProperties(entity, isEntityTransient, dirtyProps, isDebit: entity.IsDebit);
        }

        /// <summary>
        /// False while the Reconciliation context is active, when the statement is read-only, or
        /// during an edit from the GUI.
        /// </summary>
        public bool IsToSetValueDate(CashFlow entity)
        {
            return !OprnContext.IsContextActive<ReconciliationContext>(ReconciliationContext.Reconciliation) && !RcnStatementEx.IsReadOnly(entity) && !OprnContext.IsContextActive(CashFlowModificationContext.EditFromGUI);
        }

        private void SetValueDate(CashFlow entity, bool isEntityTransient, IList<string> dirtyProps, string[] skipInitializationForProperties)
        {
            if (!IsToSetValueDate(entity))
            {
                return;
            }
            // For a new entity both default(DateTime) and today's UTC date count as unset values;
            // for a stored entity only default(DateTime) does.
            DateTime[] defs = isEntityTransient ? new DateTime[] {default(DateTime), DateTimeHelper.UtcNow.Date} : _defs1;
            if (InitializableBLHelper.IsDependentPropertyToBeInitialized(entity.ValueDate.Date, _props2, _props3, isEntityTransient, dirtyProps, defs, skipInitializationForProperties))
            {
                // The value date is computed from the transaction date, flow code id and account
                // id, the same inputs that _props3 lists; a missing flow code or account passes a
                // null id.
                entity.ValueDate = AvailabilityConditionRepo.GetValueDate(entity.TrnDate, entity.FlowCode?.Id, entity.Account?.Id);
            }
        }

        #region Fields

        /// <summary>
        /// Shared unset-value list for stored entities, so SetValueDate does not allocate a new
        /// array for them on each call.
        /// </summary>
        private static readonly DateTime[] _defs1 = {default(DateTime)};

        #endregion
    }
}
