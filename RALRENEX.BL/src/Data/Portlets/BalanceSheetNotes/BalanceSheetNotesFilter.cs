/*
 * Defines the saved filter for the balance sheet notes portlet, its NHibernate map, a validator
 * and a tree comparer. The filter adds a set of owned date steps and three display flags to its
 * outstanding-filter base. The validator rejects a filter that has more than 12 date steps.
 */
using System.Collections.Generic;
using NHibernate.Type;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using NHibernate.Validator.Constraints;
using System.Linq;
using NHibernate.Mapping.ByCode;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    /// <summary>
    /// Параметры получения примечаний к балансу.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("71FC8CF8-EE8D-4755-AFAD-8809649EC4EF")]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 30)]
    public class BalanceSheetNotesFilter : DiOutstandingFilterBase<BalanceSheetNotesRights, BalanceSheetNotesFilter>
    {
        /// <summary>
        ///     Конструктор.
        /// </summary>
        public BalanceSheetNotesFilter() : base("BalanceSheetNotesPortler", BalanceSheetNotesStructure.STRUCTURE_FOR_TYPE)
        {
        }

        /// <summary>
        /// Backing set and its evented wrapper. DateSteps passes both by reference to the
        /// EventedCollectionExtensions helpers, which can replace them, so read and write the steps
        /// through the property.
        /// </summary>
        private ISet<BalanceSheetNotesDateStape> _dateSteps;
        private EventedSetWrapper<BalanceSheetNotesDateStape> _wrappedDateSteps;
        /// <summary>
        ///     Шаги по датам.
        /// </summary>
        public virtual ISet<BalanceSheetNotesDateStape> DateSteps
        {
            get =>
                EventedCollectionExtensions.ConfigureRelationForMasterDetail<BalanceSheetNotesDateStape, long, BalanceSheetNotesFilter>(
                    ref _dateSteps, ref _wrappedDateSteps, this);
            // The setter goes through SetContainer instead of assigning the field, so the set and
            // its wrapper are updated together.
            set => EventedCollectionExtensions.SetContainer<BalanceSheetNotesDateStape, BalanceSheetNotesFilter>(
                ref _dateSteps, ref _wrappedDateSteps, value, this);
        }
        /// <summary>
        ///     Показывать для в инвестиция вычитать финасирования.
        /// </summary>
        public virtual bool InvMinusFin { get; set; }

        public virtual bool PercentageDisplay { get; set; }

        public virtual bool TotalOnlyDisplay { get; set; }
    }

    public class BalanceSheetNotesgNhibernateMap : DiOutstandingFilterBaseMapper<BalanceSheetNotesFilter, BalanceSheetNotesRights>
    {
        /// <summary>
        /// Table name passed to the base mapper.
        /// </summary>
        private const string _TABLE_NAME = "BLSN";
        public BalanceSheetNotesgNhibernateMap() : base(_TABLE_NAME)
        {
        }
    }
    
    public class BalanceSheetNotesValidator : DiOutstandingValidatorBase<BalanceSheetNotesRights,BalanceSheetNotesFilter>
    {
        public BalanceSheetNotesValidator()
        {
            ValidateInstance
                .By((filter, validationContext) =>
                {
                    // Up to 12 steps pass, which matches the twelve Period columns of
                    // BalanceSheetNotesDto. Thirteen or more add a message, formatted with the
                    // invariant culture and the limit 12, and fail validation.
                    if (filter.DateSteps.Count <= 12)
                    {
                        return true;
                    }

                    validationContext.AddInvalid(
                        string.Format(Cult.Inv(), SR.DateStepsValidationMessage, 12));

                    return false;
                });

        }
    }

    /// <summary>
    ///     Сравнение по бизнес ключу BalanceSheetNotesFilter.
    /// </summary>
    public class BalanceSheetNotesFilterTreeComparer :
        BaseEntityFilterParametersTreeComparer<BalanceSheetNotesFilter>
    {
    }
}
