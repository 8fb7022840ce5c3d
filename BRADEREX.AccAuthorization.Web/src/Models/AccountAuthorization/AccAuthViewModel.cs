/*
 * Builds display models for account authorizations: a one-line text summary of a delegation, the
 * same summary with its validation messages, a card definition tied to
 * AccAuthViewModelConfigurator, and a template that copies an AccAuth entity into a view model.
 * DelegationValidatedViewModel extends the summary model and reads the same protected AccAuth
 * field. AccAuthTemplate is itself an AccAuth and gets its values from another instance through
 * Initialize.
 */
namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    using System;
    using System.Collections.Generic;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using BRADEREX.AccAuthorization.BL.Letters;
    using BRADEREX.AccAuthorization.BL.Setup;
    using BRADEREX.GeneralSetup.BL;
    using Kendo.Mvc;
    using System.Linq;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Tools;
    using MiroLin.Web.Models;
    using MiroLin.Web.Models.CardModel;
    using MiroLin.Web.ViewModels;

    public class DelegationSimpleViewModel
    {
        protected readonly AccAuth AccAuth;

        public DelegationSimpleViewModel(AccAuth delegation)
        {
            AccAuth = delegation;
        }

        /// <summary>
        /// Joins the account code, the delegatee's first and last name, the date range, the
        /// operation type, the signature and the upper limit with commas, and ends with a space. A
        /// null EndDate shows as "Open Date". A LimitMax of 1500 with currency Id EUR renders as
        /// "1,500.00 EUR" under a culture such as en-US, and a null LimitMax shows the no-limit
        /// resource text. Every navigation in these chains must be non-null, or reading this
        /// property throws.
        /// </summary>
        public string DelegationSimpleString =>
            $@"{AccAuth.Account.Master.Code}, {AccAuth.Delegatee.Master.Contact.Person.First + " " +
                                               AccAuth.Delegatee.Master.Contact.Person.Last}, {
                    AccAuth.StartDate.ToString(UserCultureLocalizationHelper
                        .ShortDateFormat, Cult.Cur()) + " - " +
                    (AccAuth.EndDate?.ToString(UserCultureLocalizationHelper
                        .ShortDateFormat, Cult.Cur()) ?? "Open Date")
                }, {AccAuth.OperationType.Description}, {AccAuth.Signature.Description}, {
                    (AccAuth.LimitMax.HasValue
                        ? $"{AccAuth.LimitMax.Value.ToString("N", UserCultureLocalizationHelper.GetDateNumberCulture())} {AccAuth.Currency.Id}"
                        : AccAuthorization.BL.SR.Report_NoLimit)
                } ";
    }

    public class DelegationValidatedViewModel : DelegationSimpleViewModel
    {
        protected readonly IReadOnlyCollection<IValidationResult> Results;
        private IReadOnlyCollection<string> _messages;

        public DelegationValidatedViewModel(AccAuth delegation, IReadOnlyCollection<IValidationResult> results)
            : base(delegation)
        {
            Results = results;
        }

        /// <summary>
        /// Projects the result messages on the first read and caches that list. Results added to
        /// the underlying collection later are not picked up, and a null Results throws here.
        /// </summary>
        public IReadOnlyCollection<string> Messages => _messages ?? (_messages =
                                                           Results.Select(x => x.Message).ToList());
    }

    public class AccAuthCardModel : ConfiguredCardModel<AccAuthViewModelConfigurator>
    {
        public override string GetCardName() => "AccAuthCard";
    }

    public class AccAuthTemplate : AccAuth, IViewModel<AccAuth>
    {
        private ISet<AccAuthLetter> _letters;
        public void Initialize(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // An entity that is not an AccAuth makes this cast throw InvalidCastException. Letters
            // is not among the copied members, so it starts as the empty set defined below.
            var ent = (AccAuth)entity;
            Id = ent.Id;
            Ver = ent.Ver;
            Account = ent.Account;
            CreationDate = ent.CreationDate;
            Currency = ent.Currency;
            Delegatee = ent.Delegatee;
            Delegators = ent.Delegators;
            EndDate = ent.EndDate;
            LimitMax = ent.LimitMax;
            LimitMin = ent.LimitMin;
            Notes = ent.Notes;
            OperationType = ent.OperationType;
            PackCode = ent.PackCode;
            Period = ent.Period;
            Signature = ent.Signature;
            StartDate = ent.StartDate;
            Status = ent.Status;
            EmpGroup = ent.EmpGroup;
            OriginTemplateDescription = ent.OriginTemplateDescription;
            Document = ent.Document;
            XEyeState = ent.XEyeState;
        }

        public void MapTo(IEntity entity)
        {
        }

        public bool UseVMValidationOnModelBind { get; set; }

        /// <summary>
        /// Hides the base Letters with a set that is created empty on first read and reused
        /// afterwards.
        /// </summary>
        public new virtual ISet<AccAuthLetter> Letters => _letters ?? (_letters = new HashSet<AccAuthLetter>());

        public IEntity Owner { get; set; }

        public void MapToModel()
        {
        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }
}
