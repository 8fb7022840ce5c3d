/*
 * Sets up two read-only grid models for accounting-authorisation letters, both over
 * AccAuthLetterVM rows with long keys. The base class supplies a column list, two detail
 * collections and a quick filter on Sender, Recipient and Archived. The derived class builds its
 * own column list with a count of authorisations and a newest-first sort. It keeps the base quick
 * filter and appends three more flags. Its grid also gets no delete-command configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{

    [DisplayEntityName("AccAuthLetterIndexModel", typeof(SR))]
    public class AccAuthLetterIndexModel : BaseReadOnlyModel<AccAuthLetterVM, long>
    {
        public AccAuthLetterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }
        /// <summary>
        /// Registers columns in call order and then attaches Authorisations and CncAuthorisations
        /// as detail collections, both with the same second argument of 0.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Description);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sender);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Recipient);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.CreationDate);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.ConfirmedByBank);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Inconsistent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Archived);
            parametersView.AddDetail<AccAuthLetter, long>(entity => entity.Authorisations, 0);
            parametersView.AddDetail<AccAuthLetter, long>(entity => entity.CncAuthorisations, 0);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.Sender);
            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.Recipient);
            // Unlike Sender and Recipient, this filter gets a preset value: false, passed as text
            // through ToStringInvariant, so the filter starts on non-archived letters.
            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.Archived, value: false.ToStringInvariant());
        }
    }

    [DisplayResource(typeof(SR))]
    public class AccAuthLettersIndexModel : AccAuthLetterIndexModel
    {
        public AccAuthLettersIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }
        /// <summary>
        /// Does not call base, so the base columns and both detail collections are replaced rather
        /// than extended. Any column wanted in both grids must be added in both overrides.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Description);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sender);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Recipient);
            // Adds a column that counts the letter's Authorisations by Id, captioned with
            // SR.Delegations. For a letter with three authorisations the cell is derived from
            // those three Ids.
            parametersView.AddColumnDetailAggregate<AccAuthLetter, long, AccAuth, long>(entity => entity.Authorisations, aut => aut.Id, SR.Delegations, AggregateFunction.Count);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.ConfirmedByBank);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Inconsistent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Archived);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.CreationDate);
            // Sorts CreationDate descending, so the newest letters come first.
            parametersView.AddSorting<AccAuthLetter, long>(entity => entity.CreationDate, OrderDirection.Desc);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            // Base runs first, so Sender, Recipient and Archived=false stay in place and the three
            // flags below are appended, giving six quick filters in total.
            base.FillPredefinedQuickFilter(parametersFilter);
            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.Sent, value: false.ToStringInvariant());
            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.Inconsistent, value: false.ToStringInvariant());
            parametersFilter.AddFilter<AccAuthLetter, long>(letter => letter.ConfirmedByBank, value: false.ToStringInvariant());
        }
        /// <summary>
        /// The empty body replaces the inherited implementation, so nothing is added to the column
        /// factory for deletion in this grid.
        /// </summary>
        public override void ConfigureDeleteCommandDynamic(Kendo.Mvc.UI.Fluent.GridColumnFactory<object> columnFactory)
        {
        }
    }
}
