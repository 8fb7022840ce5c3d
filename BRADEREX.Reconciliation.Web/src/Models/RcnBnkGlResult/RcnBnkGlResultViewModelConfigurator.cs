/*
 * Configures how a bank-to-GL reconciliation result is displayed on its card and which card
 * actions it offers. InitializeCustomDisplay runs the base setup first. It then places the scalar
 * fields and three signed currency amounts in one four-column group, ordered by a shared counter.
 * The bank and GL statement collections each get their own titled group, and IsDeletableOnlyResult
 * decides whether their items may be removed. InitializeActions adds resolve and cancel
 * proposition actions, runs the base actions, then swaps the base Edit action for one with its own
 * availability mode.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Reconciliation.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Direction;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using BRADEREX.Reconciliation.Web.Controllers;
using MiroLin.Web.Models;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using BRADEREX.Reconciliation.BL.Modularity;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
    public class RcnBnkGlResultViewModelConfigurator : 
        RcnResBaseViewModelConfigurator<RcnBnkGlResultVM, long>
    {
        /// <summary>
        /// Predicate passed to SetDeletableOnly for both statement collections; it pulls the result
        /// entity from the Entity property of the current view's model metadata.
        /// </summary>
        private bool IsDeletableOnlyResult(HtmlHelper html, object model)
        {
            // The hard cast throws if the metadata model is another type; a null model gives a
            // null entity, and reading IsManual then throws.
            var entity = (BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult)html.ViewData.ModelMetadata.GetPropertyMetadata(nameof(EntityWithExtenders<RcnBnkGlResultVM, long>.Entity)).Model;

            // True only for a manually created result whose type is not Early; the Manual check
            // adds nothing beyond the Early check, so only the Early type and IsManual decide.
            // this version has no early (or separate manual) result type: any manual result qualifies
            return entity.IsManual;
        }

        /// <summary>
        /// The base setup runs before any property here is defined.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var recWayConv = IocContainer.Get<IReconciliationDirectionConverter>();

            // Shared display-order counter: Account gets 0 and each ++i takes the next slot, so
            // ReconciliationDate is 1, the three amounts are 6 to 8, Process is 12, BnkStatements
            // 13 and GLStatements 14; inserting a definition shifts every later one.
            int i = 0;

            var basicPropsTable = new TableLayoutBuilder();
            // Four col-xs-3 columns fill a twelve-column grid in equal quarters.
            basicPropsTable.SetColgroup(new object[] { new { ClassName = "col-xs-3" }, new { ClassName = "col-xs-3" }, new { ClassName = "col-xs-3" }, new { ClassName = "col-xs-3" } });

            var basicPropGroup = new PropertyGroup(null, basicPropsTable);

            // The account lookup shows its master's Code rather than the entity itself.
            this.Define(e => e.Entity.Account).SetPropertyOrder(i).SetGroup(basicPropGroup)
                .SetDisabled().SetLookupDisplayProperty((Account2Rec m) => m.Master.Code);
            this.Define(e => e.Entity.ReconciliationDate).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();

            this.Define(e => e.Entity.ResTp).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();

            this.Define(e => e.Entity.IsManual).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();

            this.Define(e => e.Entity.Run.StartDateTime).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();
            // The executing user is reached through the run's job and shown by its Code.
            this.Define(e => e.Entity.Run.Job.ExecuteUser).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled().SetLookupDisplayProperty((User e) => e.Code);

            // Total1
            this.ConfigureCurrencyAmount(++i,
                e => e.Entity.Sum1Abs,
                e => e.Entity.Account.Master.Currency,
                e => e.Entity.IsSum1Debit,
                recWayConv,
                1,
                categoryGoup: basicPropGroup,
                amountLabel: BRADEREX.Reconciliation.BL.SR.Sum1);

            // Total2
            this.ConfigureCurrencyAmount(
                ++i,
                e => e.Entity.Sum2Abs,
                e => e.Entity.Account.Master.Currency,
                e => e.Entity.IsSum2Debit,
                recWayConv,
                1,
                categoryGoup: basicPropGroup,
                amountLabel: BRADEREX.Reconciliation.BL.SR.Sum2);

            // Total1-Total2
            this.ConfigureCurrencyAmount(
                ++i,
                e => e.Entity.Discrepancy,
                e => e.Entity.Account.Master.Currency,
                e => e.Entity.IsDiscrepancyDebit,
                recWayConv,
                1,
                categoryGoup: basicPropGroup,
                amountLabel: SR.TotalDiscrepancy);


            // Run itself is defined again as a lookup shown by Id, apart from Run.StartDateTime
            // above, so it takes slot 9.
            this.Define(e => e.Entity.Run).SetLookupDisplayProperty((OperationRegistry e) => e.Id).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();
            this.Define(e => e.Entity.ResNum).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled();
            this.Define(e => e.Entity.Rule).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled().SetLookupDisplayProperty((RcnRule e) => e.Code);
            this.Define(e => e.Entity.Process).SetPropertyOrder(++i).SetGroup(basicPropGroup).SetDisabled().SetLookupDisplayProperty((RcnProcess e) => e.Code);

            // Group titles are passed as lambdas, so the resource string is read when the group is
            // rendered.
            var bnkPropsPropGroup = new PropertyGroup(() => SR.BnkStatements);
            // Bank statements are read-only and can't be edited, but items can be removed whenever
            // IsDeletableOnlyResult returns true; the gridAmountWithCurrency script applies in
            // both Edit and View modes.
            this.Define(e => e.Entity.BnkStatements)
                .SetDeletableOnly(IsDeletableOnlyResult)
                .SetMultiSelectLookupSettings(true, true)
                .SetPropertyOrder(++i)
                .SetGroup(bnkPropsPropGroup)
                .SetReadOnly()
                .SetJSfileStd("gridAmountWithCurrency", CardMode.Edit | CardMode.View)
                .SetDisplayName(SR.BnkStatements);

            var glPropsPropGroup = new PropertyGroup(() => SR.GlStatements);
            // Same setup as the bank statements, except that no grid script is attached.
            this.Define(e => e.Entity.GLStatements)
                .SetDeletableOnly(IsDeletableOnlyResult)
                .SetMultiSelectLookupSettings(true, true)
                .SetPropertyOrder(++i)
                .SetGroup(glPropsPropGroup)
                .SetReadOnly()
                .SetDisplayName(SR.GlStatements);

            // Both generic entity collections are left out of the card, because the typed
            // statement collections above already show them.
            this.Define(e => e.Entity.Entities2).SetToSkip();
            this.Define(e => e.Entity.Entities1).SetToSkip();

            // The raw sums stay as hidden inputs, while the card shows them as absolute amounts
            // with a debit/credit flag.
            this.Define(e => e.Entity.Sum1).SetHiddenInput();
            this.Define(e => e.Entity.Sum2).SetHiddenInput();
            this.Define(e => e.Entity.Default).SetHiddenInput();
            this.Define(e => e.Entity.WithExtenders).SetHiddenInput();
            this.Define(e => e.Entity.UseVMValidationOnModelBind).SetHiddenInput();

        }

        /// <summary>
        /// Actions are added in three stages: the custom resolve actions, then the base actions,
        /// then an Edit action that replaces the base one.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // Fails before any action is added, so a null model never gets a partial list.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Resolve-propositions action, highlighted with the emphasis class and filed under the
            // Manage subgroup with availability mode 8.
            model
                .AddCardAction<RcnBnkGlResultController>(
                    c => c.ResolveRcnPropositions(default(long)),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
                .SetAvailabilityMode(8)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetActionHtmlClasses("action-emphasize");


            // Cancel-propositions action; it matches the one above except that it uses
            // availability mode 16.
            model
                .AddCardAction<RcnBnkGlResultController>(
                    c => c.ResolveCancelPropositions(default(long)),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
               .SetAvailabilityMode(16)
               .SetSubGroupName(() => MiroLin.Web.SR.Manage)
               .SetActionHtmlClasses("action-emphasize");

            // The Edit action removed below can exist only after this call has filled in the base
            // actions.
            base.InitializeActions(model, customAvailability);

            // removing edit action
            var editAction = model.UserActionsList.FirstOrDefault(a => a.Url == nameof(RcnBnkGlResultController.Edit));

            // Only the first action whose Url equals the Edit name is removed; nothing happens if
            // the base added none.
            if (editAction != null)
            {
                model.UserActionsList.Remove(editAction);
            }

            // Edit is added back under Manage with availability mode 32 and without the emphasis
            // class.
            model.AddCardAction<RcnBnkGlResultController>(
                    c => c.Edit(default(long)),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
                .SetAvailabilityMode(32)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage);
        }
    }
}
