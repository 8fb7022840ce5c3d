/*
 * Defines the audit page of the payment transfer card, the hidden filter-id inputs and the
 * properties left out of the card. The one-argument audit overload builds a page from the running
 * page index and a responsive grid group, then hands both to the second overload. That overload
 * places the seven creation, modification, sending, origin and transaction type fields, each
 * disabled, in the order given by the shared counter i. ConfigureHiddenInputs and
 * ConfigurePropertiesToSkip take no counters and only mark properties.
 */
using System;
using System.Linq.Expressions;
using System.Web.Http.ModelBinding;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;

using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Payment {
    public abstract partial class PaymentTransferBaseVMConfigurator<TEntity, TViewModel, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> : EditableCashFlowGeneratorVmConfigurator<TViewModel>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages.IEntityLifecycle, new()
        where TViewModel : TEntity, IEntity<long>, IViewModel<TEntity>, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseOriginVM, new()
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties: PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        /// <summary>
        /// One page group for the class; ConfigureDisplay passes this same instance to every page
        /// it configures, so the pages are placed in a single group.
        /// </summary>
        protected MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup _pageGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup(0, true);

        protected virtual void ConfigureAuditPage(ref int i, ref int pi, PageGroup pageGroup) {
            // The audit page takes the current value of pi as its index, and pi is advanced so a
            // page configured after this one gets the next index.
            var page = GetAuditPage(pi++);

            var auditGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(null, new ResponsiveGridLayoutBuilder(true));
            ConfigureAuditPage(ref i, ref pi, pageGroup, page, auditGroup);
        }

        /// <summary>
        /// Takes the page and group from its caller; pi is passed through but not read here, while
        /// i is advanced once per field.
        /// </summary>
        protected virtual void ConfigureAuditPage(ref int i, ref int pi, PageGroup pageGroup, Page page, PropertyGroup auditGroup) {
            // Creation time is followed by two hidden placeholders in the grid.
            Define(e => e.Entity.CreationDateTime)
                .SetPropertyOrder(i++)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup)
                .SetFollowingHiddenPlaceholder(2);
            Define(e => e.Entity.ModificationDateTime)
                .SetPropertyOrder(i++)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup);
            // Shown as a single-select lookup of User records, disabled like the other audit
            // fields, and spanning two table rows.
            Define(e => e.Entity.ModifiedBy)
                .SetSingleSelectLookup(typeof(MiroLin.Tech.BL.Users.User), true)
                .SetDisabled()
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup)
                .SetTableRowspan(2);
            Define(e => e.Entity.SendingDateTime)
                .SetPropertyOrder(i++)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup);
            Define(e => e.Entity.SentBy)
                .SetPropertyOrder(i++)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup)
                .SetTableRowspan(2);
            // The display settings name the Origin key with BRADEREX.Cash.BL.SR as the resource
            // type; the origin description is followed by two hidden placeholders.
            Define(e => e.Entity.CfOriginDescription)
                .SetPropertyOrder(i++)
                .SetDisplay(false, false, null, null, "Origin", 10000, null, typeof(BRADEREX.Cash.BL.SR), null)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup)
                .SetFollowingHiddenPlaceholder(2);
            Define(e => e.Entity.TransactionTypeDescription)
                .SetPropertyOrder(i++)
                .SetDisplay(false, false, null, null, "TransactionType", 10000, null, typeof(BRADEREX.Cash.BL.SR), null)
                .SetDisabled()
                .SetPageToGroup(pageGroup, page)
                .SetGroup(auditGroup);
        }

        /// <summary>
        /// With no index the audit page gets 100; ConfigureAuditPage passes pi, so there the
        /// default is not used.
        /// </summary>
        protected Page GetAuditPage(int? index = default) => new Page(() => SR.Audit, index ?? 100);

        protected virtual void ConfigureHiddenInputs() {
            // FeeAccIDFilterId is filled when a fee account is picked and is the value the
            // FeeAccID lookup filters on; these ids are kept on the card as hidden inputs rather
            // than shown fields.
            Define(e => e.Entity.DebIDFilterId).SetHiddenInput(false);
            Define(e => e.Entity.CreIDFilterId).SetHiddenInput(false);
            Define(e => e.Entity.FeeAccIDFilterId).SetHiddenInput(false);
        }

        protected virtual void ConfigurePropertiesToSkip() {
			// The Properties object itself and the type's category are skipped; no category needs
			// to be chosen, since the type lookup on the general page is restricted to
			// GetCashTransactionCategory.
			Define(e => e.Entity.Properties).SetToSkip();
            Define(e => e.Entity.GeneralInfo.Type.Category).SetToSkip();
        }
    }
}
