/*
 * Converts between a web filter model that holds its options as strings and a balance sheet notes
 * filter entity. Date steps travel as a JSON string, or as the DateStepsSet list, and are mapped
 * through the global AutoMapper instance to entity date step objects. The boolean options travel
 * as strings that are read back with bool.TryParse. SetRegularValues fills the strings from an
 * entity, FillFilterEntity writes them back onto one, and GetFilterItemsForFill describes the
 * matching input items.
 */
using AutoMapper;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesFilterModel : DiOutstandingFilterModelBase<BalanceSheetNotesFilter, BalanceSheetNotesRights>
    {
        /// <summary>
        /// When this list has entries, FillFilterEntity uses it and ignores the DateSteps JSON
        /// string.
        /// </summary>
        public List<DateStepsDto> DateStepsSet { get; set; } = new List<DateStepsDto>();

        public BalanceSheetNotesFilterModel()
        {

        }

        /// <summary>
        /// A null filter is rejected before any initialization runs.
        /// </summary>
        public BalanceSheetNotesFilterModel(BalanceSheetNotesFilter filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            InitByFilterEntity(filter);
        }

        public string DateSteps { get; set; }

        public string InvMinusFin { get; set; }
        
        public string PercentageDisplay { get; set; }

        public string TotalOntyDisplay { get; set; }

        protected override BalanceSheetNotesFilter FillFilterEntity(BalanceSheetNotesFilter dest = null)
        {
            BalanceSheetNotesFilter filter = base.FillFilterEntity(dest);
            // The list takes priority over the JSON. For example, an empty list with DateSteps ""
            // yields null, and the entity's date steps stay as the base produced them.
            List<DateStepsDto> l = DateStepsSet.Count > 0
                ? DateStepsSet
                : string.IsNullOrEmpty(DateSteps)
                    ? null
                    : JsonConvert.DeserializeObject<List<DateStepsDto>>(DateSteps);
            if (l != null)
            {
                // The mapping profile ignores Owner, so every mapped step arrives without an
                // owner. ToHashSet drops steps that are equal under the type's equality.
                filter.DateSteps = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<BalanceSheetNotesDateStape[]>(l.ToArray()).ToHashSet();
                // Only steps with no owner are linked back to this filter; steps that already have
                // an owner keep it.
                foreach (BalanceSheetNotesDateStape v in filter.DateSteps.Where(x => x.Owner == null))
                {
                    v.Owner = filter;
                }
            }

            // Null or unparsable strings leave the entity's value unchanged. For example, "True"
            // or "false" parse, while "yes" is skipped.
            if (bool.TryParse(IncludeAmortizationAtDate, out bool inc))
            {
                filter.IncludeAmortizationAtDate = inc;
            }
            if (bool.TryParse(InvMinusFin, out bool invMinFin))
            {
                filter.InvMinusFin = invMinFin;
            }
            if (bool.TryParse(PercentageDisplay, out bool isPercent))
            {
                filter.PercentageDisplay = isPercent;
            }
            if (bool.TryParse(TotalOntyDisplay, out bool isTotal))
            {
                filter.TotalOnlyDisplay = isTotal;
            }
            return filter;
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            base.SetRegularValues(filter);
            // The cast goes through object because T is generic, and it throws
            // InvalidCastException for any other filter type.
            var f = (BalanceSheetNotesFilter)(object)filter;
            DateStepsDto[] d = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<DateStepsDto[]>(f.DateSteps.ToArray());
            DateSteps = JsonConvert.SerializeObject(d);
            // bool.ToString yields "True" or "False", which bool.TryParse in FillFilterEntity
            // accepts.
            InvMinusFin = f.InvMinusFin.ToString();
            PercentageDisplay = f.PercentageDisplay.ToString();
            TotalOntyDisplay = f.TotalOnlyDisplay.ToString();
        }

        /// <summary>
        /// The base items come first, followed by four boolean options and the date steps list.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (ParamViewItem p in base.GetFilterItemsForFill())
            {
                yield return p;
            }
            
            yield return new ParamViewItem
            {
                Name = nameof(IncludeAmortizationAtDate),
                PrmType = typeof (bool).FullName,
                Text = SR.IncludeAmortizationAtDate,
                RowGroupNumber = 6,
            };
            
            yield return new ParamViewItem
            {
                Name = nameof(InvMinusFin),
                PrmType = typeof(bool).FullName,
                Text = SR.InvestMinusFinancing,
                RowGroupNumber = 7,
            };
            
            yield return new ParamViewItem
            {
                Name = nameof(PercentageDisplay),
                PrmType = typeof(bool).FullName,
                Text = SR.DisplayAsPercentage,
                RowGroupNumber = 8,
            };
            
            // This shares row group 8 with the percentage option.
            yield return new ParamViewItem
            {
                Name = nameof(TotalOntyDisplay),
                PrmType = typeof(bool).FullName,
                Text = SR.DisplayTotalOnly,
                RowGroupNumber = 8,
            };

            // A full-width list input that allows several values and rejects an empty value.
            yield return new ParamViewItem
            {
                Name = nameof(DateSteps),
                Text = RALRENEX.BL.SR.DateSteps,
                IsListView = true,
                PrmType = typeof(BalanceSheetDateStape).AssemblyQualifiedName,
                AllowMultipleValue = true,
                RowGroupNumber = 11,
                AllowEmptyValue = false,
                CssClass = "col-lg-12 col-md-12"
            };
        }
    }
}
