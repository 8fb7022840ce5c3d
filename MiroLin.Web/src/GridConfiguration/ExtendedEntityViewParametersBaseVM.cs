/*
 * Base view model for view parameters that keep entity-specific settings in a string dictionary
 * keyed by code. The derived TVm supplies _params, a set of accessors that each tie one code to
 * one of its own properties. Initialize copies the shared fields from an EntityViewParameters
 * model and then pushes matching dictionary values into those properties. MapToModel does the
 * reverse into Owner. GetEntitySpecificParams lists each accessor with its raw value and a display
 * value, in which sliding-date formulas are shown as a localized date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.GridConfiguration
{
    public class ExtendedEntityViewParametersBaseVM<TVm> : EntityViewParameters, IViewModel<EntityViewParameters> where TVm : class
    {
        /// <summary>
        /// The derived class must assign this before any method below runs, because each of them
        /// enumerates it.
        /// </summary>
        protected IReadOnlyCollection<ExtederPropertyGetterSetter<TVm>> _params { get; set; }

        /// <summary>
        /// Возвращает строковое значение свойства entity-specific param для отображения в форме/грид на фронтэнде
        /// например, для формул скользящих дат в Задачах возвращает локализованную дату
        /// </summary>
        protected string GetDisplayValue(string rawVal)
        {
            if (string.IsNullOrEmpty(rawVal))
                return rawVal;

            // Any failure while checking or computing a formula is logged under the TVm logger and
            // the raw text is returned, so a bad formula does not stop the value from being shown.
            try
            {
                if (SlidingDateCalculator.IsFormula(rawVal))
                {
                    var lc = IocContainer.Get<IUserLocalization>();
                    var slidingDate = SlidingDateCalculator.CalculateDate(rawVal);
                    // The "d" pattern is the short date of the user's culture, so the same formula
                    // appears in each user's local format.
                    return slidingDate.ToString("d", lc.CultureInfo);
                }
            }
            catch (Exception ex)
            {
                LogTools.GetLogger(typeof(TVm)).Error("Incorrect formula: <" + rawVal + ">", ex);
            }

            return rawVal;
        }

        public override EntitySpecificParamForDisplay[] GetEntitySpecificParams()
        {
            // A code missing from the dictionary gets an empty Value and DisplayValue; a stored
            // null gives an empty Value while DisplayValue stays null.
            return _params.Select(t => new EntitySpecificParamForDisplay
            {
                Code = t.Code,
                LocalizedName = t.LocalizedName,
                Value = EntitySpecificParameters.ContainsKey(t.Code) ? EntitySpecificParameters[t.Code] ?? "" : "",
                DisplayValue = EntitySpecificParameters.ContainsKey(t.Code) ? GetDisplayValue(EntitySpecificParameters[t.Code]) : ""
            })
            .ToArray();
        }

        // IViewModel
        public void Initialize(IEntity entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            var model = (EntityViewParameters)entity;
            ViewModelHelper.Mapper.Map(model, this);  // Инициализация остальных полей на родительском уровне

            if (model.EntitySpecificParameters != null)
                foreach (var prop in _params)
                    if (model.EntitySpecificParameters.ContainsKey(prop.Code))
                        prop.SetVmProp((this as TVm), model.EntitySpecificParameters[prop.Code]);
        }
        public void MapToModel()
        {
            var model = (EntityViewParameters)this.Owner;
            ViewModelHelper.Mapper.Map(this, model); // Инициализация остальных полей на родительском уровне
            // The dictionary is rebuilt from scratch, so keys not covered by _params are dropped,
            // and a duplicate Code in _params makes Add throw.
            model.EntitySpecificParameters = new Dictionary<string, string>();
            foreach (var prop in _params)
                model.EntitySpecificParameters.Add(prop.Code, prop.GetVmProp(this as TVm));
        }
        // End IViewModel

        public bool Default { get { return true; } set { } }
        public bool WithExtenders { get { return false; } set { } }
        public bool UseVMValidationOnModelBind { get; set; }
        /// <summary>
        /// MapToModel casts this to EntityViewParameters and writes into it, so it must be set to
        /// that model first.
        /// </summary>
        public IEntity Owner { get; set; }
    }
}
