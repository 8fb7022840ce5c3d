/*
 * Validates payment transfers and turns the results of optional rules into warnings and lifecycle
 * status. Optional rules are selected by a tag that GetOptionalTags places in front of the tag
 * list. ProcessOptionalValidationResults moves the transfer between ToComplete and Ready depending
 * on whether tagged results exist. SaveWarnings appends their text to the transfer's Warnings.
 * OnAfterValidate allows cash-flow generation only for a run with no results that is not a delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Warnings;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment.BLmanagement;
using BRADEREX.Cash.BL.SCServiceCommunication;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Exposes the optional-validation tag both as a constant and as a one-element array.
    /// </summary>
    public static class PaymentTransferbaseValidationHelper
    {
        public const string VALIDATION_OPTIONAL_TAG = "PaymentTransferValidation";

        public static readonly object[] OPTIONAL_TAGS = new object[] { VALIDATION_OPTIONAL_TAG };
    }

    /// <summary>
    /// Базовый класс менеджера валидации для Payment
    /// </summary>
    public class PaymentTransferBaseValidationManager<T, TParticipants, TProperties> : EntityWithBLTypePropertyValidationManager<T>, MiroLin.BL.ActionContext.IActionObserver<T, long>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>The contexts of the sending or status polling that is validating the transfer.</summary>
        public MiroLin.BL.ActionContext.IActionContextObserver ActionContextObserver { get; set; }

        /// <summary>
        /// Holds the same text as VALIDATION_OPTIONAL_TAG in the helper above, and results are
        /// recognised by this string.
        /// </summary>
        private const string OPTIONAL_VALIDATION_TAG = "PaymentTransferValidation";
        /// <summary>
        /// A business-logic-only context wrapping the tag. SaveWarnings also collects results
        /// matched by it.
        /// </summary>
        private readonly BusinessLogicOnlyValidationContext<string> _blOptionalValidationTag = new BusinessLogicOnlyValidationContext<string>(OPTIONAL_VALIDATION_TAG);

        public PaymentTransferBaseValidationManager(IValidator validator, Lazy<IEntityWarningsRepository> warningsRepository)
            : base(validator, warningsRepository)
        {
        }
        /// <summary>
        /// GenerateCashFlows becomes true only for a run with no results and no Delete tag. For
        /// example, any single result, or a Delete tag, sets it to false. A null tags array counts
        /// as not deleting.
        /// </summary>
        protected override IReadOnlyCollection<IValidationResult> OnAfterValidate(IEntity entity, object[] tags, bool isExclusiveTags, IReadOnlyCollection<IValidationResult> validationResults)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            var result = base.OnAfterValidate(entity, tags, isExclusiveTags, validationResults);
            ((CashFlowsGenerator)(T)entity).GenerateCashFlows = validationResults.Count == 0 && !(tags?.Contains(ValidationScopeBoxed.Delete) ?? false);
            if (validationResults.Count == 0 && (tags?.Contains(ValidationScopeBoxed.Delete) ?? false))
                ClearWarnings(entity); // a deleted transfer's stored warnings go with it

            return result;
        }
        /// <summary>
        /// Makes sure the optional tag is present, and puts it first whenever this method adds it.
        /// If the base returns null, the result is a new collection of the caller's tags with the
        /// tag in front, or just the tag when tags is null. For example, [Delete] becomes [tag,
        /// Delete]. A tag already in the base list is not moved.
        /// </summary>
        public override IList<object> GetOptionalTags(IReadOnlyCollection<object> tags)
        {
            var ret = base.GetOptionalTags(tags);
            if (ret == null)
            {
                List<object> lst;
                if (tags == null)
                {
                    lst = new List<object> { OPTIONAL_VALIDATION_TAG };
                }
                else
                {
                    lst = tags.ToList();
                    lst.Insert(0, OPTIONAL_VALIDATION_TAG);
                }
                return new System.Collections.ObjectModel.Collection<object>(lst);
            }

            if (!ret.Contains(OPTIONAL_VALIDATION_TAG))
            {
                ret.Insert(0, OPTIONAL_VALIDATION_TAG);
            }

            return ret;
        }

        protected override IReadOnlyCollection<IValidationResult> ProcessOptionalValidationResults(IEntity entity, object[] tags, IReadOnlyCollection<IValidationResult> validationResults)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            T trn = (T)entity;

            // ActionContextObserver must be assigned before this runs. Outside sending and status
            // polling, a transfer left in Sending or SendingError that carries warnings returns to
            // ToComplete and loses its setup.
            if (!ActionContextObserver.HasContext(SCServeceCommunicationContext.Send) && !ActionContextObserver.HasContext(SCServeceCommunicationContext.GettingStatus))
            {
                if (trn.LifecycleStatus == PaymentTransactionStatus.Sending || trn.LifecycleStatus== PaymentTransactionStatus.SendingError)
                {
                    if (trn.IsWithWarnings)
                    {
                        trn.LifecycleStatus = PaymentTransactionStatus.ToComplete;
                        trn.Setup = null;
                    }
                }
            }

            var savedWarnings = validationResults.Where(w => w.MatchTags.Contains(OPTIONAL_VALIDATION_TAG));
            // Relies on status ordering: only statuses at or below ToComplete are recomputed here,
            // to ToComplete (with warnings) or Ready; their old warnings' text goes first, as
            // ClearWarnings keeps a Ready transfer's.
            if (trn.LifecycleStatus <= PaymentTransactionStatus.ToComplete)
            {
                trn.Warnings = null;
                trn.LifecycleStatus = savedWarnings.Any() ? PaymentTransactionStatus.ToComplete : PaymentTransactionStatus.Ready;
            }

            var result = base.ProcessOptionalValidationResults(entity, tags, validationResults);
            // Warnings still present after base processing send Ready or Sent transfers back to
            // ToComplete.
            if (trn.HasWarnings && trn.LifecycleStatus.In(PaymentTransactionStatus.ToComplete, PaymentTransactionStatus.Ready, PaymentTransactionStatus.Sent))
            {
                trn.LifecycleStatus = PaymentTransactionStatus.ToComplete;
            }

            return result;
        }

        /// <summary>
        /// After the base clears the stored warnings, the Warnings text is also emptied, but only
        /// for statuses at or below ToComplete, and later statuses keep their text.
        /// </summary>
        protected override void ClearWarnings(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            base.ClearWarnings(entity);

            T trn = (T)entity;
            if (trn.LifecycleStatus <= PaymentTransactionStatus.ToComplete)
            {
                trn.Warnings = null;
            }
        }

        /// <summary>
        /// tags must not be null here. The extra work runs only for calls that carry the optional
        /// tag. It then collects the results matching any requested tag or the business-logic-only
        /// context and appends their text to Warnings, so text already stored stays in front. For
        /// example, existing A plus new B gives AB.
        /// </summary>
        protected override void SaveWarnings(IEntity entity, IReadOnlyCollection<object> tags,
            IReadOnlyCollection<IValidationResult> validationResults)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            base.SaveWarnings(entity, tags, validationResults);

            if (!tags.Any(t => OPTIONAL_VALIDATION_TAG.Equals(t)))
            {
                return;
            }
            var warning = GetWarningsString(validationResults, vr => vr.MatchTags.Any(tags.Contains) || vr.MatchTags.Contains(_blOptionalValidationTag));

            var trn = (T)entity;
            trn.Warnings = (trn.Warnings ?? string.Empty) + warning;
        }
    }
}
