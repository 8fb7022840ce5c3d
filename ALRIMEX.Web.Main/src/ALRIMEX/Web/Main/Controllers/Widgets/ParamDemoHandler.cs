/*
 * Shows how a widget declares parameters and reads them back. GetWidgetParameters gives the editor
 * the four definitions that a fresh ParamDemoWidgetModel creates. GetWidgetView later receives the
 * saved values as strings keyed by parameter name. It parses each key that is present into its
 * type, sets it as Value on a new model's parameter, and renders _ParamDemoWidget with that model.
 * Every parameter name comes from a model property name through GetName, so handler, model and
 * stored values share one set of keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web.Mvc;
using FastEnumUtility;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;
namespace ALRIMEX.Web.Main.Controllers.Widgets
{
    /// <summary>
    /// Demonstrates one parameter of each kind: text, number, boolean and enum.
    /// </summary>
    public class ParamDemoHandler : IxnedorBaseController, IWidgetHandler
    {
        /// <summary>
        /// Options for the enum parameter; each member's display text is a localized SR resource,
        /// and stored values are parsed back by member name.
        /// </summary>
        public enum ParamDemoColor
        {
            [Display(Name = nameof(SR.ColorWhite), ResourceType = typeof(SR))]
            White,
            [Display(Name = nameof(SR.ColorLightGreen), ResourceType = typeof(SR))]
            LightGreen,
            [Display(Name = nameof(SR.ColorLightCoral), ResourceType = typeof(SR))]
            LightCoral,
            [Display(Name = nameof(SR.ColorLightBlue), ResourceType = typeof(SR))]
            LightBlue,
            [Display(Name = nameof(SR.ColorGold), ResourceType = typeof(SR))]
            Gold,
            [Display(Name = nameof(SR.ColorLightGrey), ResourceType = typeof(SR))]
            LightGrey
        }

        /// <summary>
        /// Each key that is missing leaves that parameter's Value unset, so only stored entries
        /// override the model.
        /// </summary>
        public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // A fresh model on each call, so values from one rendering never carry into another.
            var model = new ParamDemoWidgetModel();

            // Keys are the model property names, so renaming a property changes the key and stored
            // values are no longer found.
            if (parameters.ContainsKey(GetName((ParamDemoWidgetModel m) => m.BoolParam)))
            {
                // bool.Parse throws on anything other than "True" or "False", ignoring case.
                var boolParam = bool.Parse(parameters[GetName((ParamDemoWidgetModel m) => m.BoolParam)]);
                // Value holds the parsed bool, not the original string.
                model.BoolParam.Value = boolParam;
            }
            if (parameters.ContainsKey(GetName((ParamDemoWidgetModel m) => m.NumParam)))
            {
                // double.Parse uses the current culture, so a decimal separator saved under
                // another culture may fail or read differently.
                var numParam = double.Parse(parameters[GetName((ParamDemoWidgetModel m) => m.NumParam)]);
                // For example "2.5" under a culture with a dot separator gives 2.5; nothing here
                // checks it against Min 0 or Max 5.
                model.NumParam.Value = numParam;
            }
            if (parameters.ContainsKey(GetName((ParamDemoWidgetModel m) => m.StringParam)))
            {
                var stringParam = parameters[GetName((ParamDemoWidgetModel m) => m.StringParam)];
                // Text is stored as given, with no parsing or trimming.
                model.StringParam.Value = stringParam;
            }
            if (parameters.ContainsKey(GetName((ParamDemoWidgetModel m) => m.EnumParam)))
            {
                var enumParam = parameters[GetName((ParamDemoWidgetModel m) => m.EnumParam)];
                // Throws when the stored name is not a ParamDemoColor member.
                model.EnumParam.Value = FastEnum.Parse<ParamDemoColor>(enumParam);
            }
            return PartialView("_ParamDemoWidget", model);
        }

        /// <summary>
        /// A new model's parameter objects with Value unset, so the editor gets only definitions
        /// and defaults.
        /// </summary>
        public IList<WidgetParameter> GetWidgetParameters()
        {
            var model = new ParamDemoWidgetModel();
            // This order is the order the parameters are listed in.
            var paramList = new List<WidgetParameter>
                {
                    model.StringParam,
                    model.EnumParam,
                    model.BoolParam,
                    model.NumParam
                };

            return paramList;
        }

        public string DisplayName => SR.ParamDemoHandlerDisplayName;
        public string Description => SR.ParamDemoHandlerDescription;

        /// <summary>
        /// Returns the member name from a lambda, so m =&gt; m.NumParam gives "NumParam"; a body
        /// that is not a plain member access fails the cast with InvalidCastException.
        /// </summary>
        public static string GetName<T, TU>(Expression<Func<T, TU>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            // The model properties all return WidgetParameter, a reference type, so their lambdas
            // compile to a bare member access and this cast succeeds.
            var member = (MemberExpression)expression.Body;
            return member.Member.Name;
        }

        public string WidgetGroupDisplayName => "";
        /// <summary>
        /// Returns true unconditionally; no right is checked here.
        /// </summary>
        public bool NeededRightsGranted => true;
        public WidgetTypeEnum WidgetType => WidgetTypeEnum.Generic;
    }

    /// <summary>
    /// Each parameter is created lazily once and reused, so setting Value on it persists for the
    /// view.
    /// </summary>
    public class ParamDemoWidgetModel
    {
        /// <summary>
        /// Each backing field stays null until its getter first runs.
        /// </summary>
        private WidgetParameter _stringParam;
        private WidgetParameter _numParam;
        private WidgetParameter _boolParam;
        private WidgetParameter _enumParam;

        public WidgetParameter StringParam
        {
            get
            {
                // Returns the cached object, so Value set earlier by GetWidgetView is still there
                // when the view reads it.
                if (_stringParam != null)
                {
                    return _stringParam;
                }
                _stringParam = new WidgetParameter
                {
                    Name = ParamDemoHandler.GetName((ParamDemoWidgetModel m) => m.StringParam),
                    ParamType = WidgetParameter.ParameterType.String,
                    Default = SR.ParamDemoWidgetModelStrParDefault,
                    DisplayName = SR.ParamDemoWidgetModelStrParDisplayName
                };

                return _stringParam;
            }
            // Setting null makes the next get build a fresh parameter with default settings.
            set { _stringParam = value; }
        }

        public WidgetParameter NumParam
        {
            // Numeric parameter whose default 3 lies inside the Min 0 to Max 5 range.
            get => _numParam ?? (
                _numParam = new WidgetParameter
                {
                    Name = ParamDemoHandler.GetName((ParamDemoWidgetModel m) => m.NumParam),
                    ParamType = WidgetParameter.ParameterType.Numeric,
                    Default = 3,
                    DisplayName = SR.ParamDemoWidgetModelNumParDisplayName,
                    Format = "#.0 px",
                    Min = 0,
                    Max = 5
                });
            set => _numParam = value;
        }

        public WidgetParameter BoolParam
        {
            // Default false matches what bool.Parse returns for a stored "False".
            get => _boolParam ?? (
                _boolParam = new WidgetParameter
                {
                    Name = ParamDemoHandler.GetName((ParamDemoWidgetModel m) => m.BoolParam),
                    ParamType = WidgetParameter.ParameterType.Bool,
                    Default = false,
                    DisplayName = SR.ParamDemoWidgetModelBoolParDisplayName
                });
            set => _boolParam = value;
        }

        public WidgetParameter EnumParam
        {
            // EnumParamType points at ParamDemoColor, and the default is White in string form, the
            // same form FastEnum.Parse reads in GetWidgetView.
            get => _enumParam ?? (
                _enumParam = new WidgetParameter
                {
                    Name = ParamDemoHandler.GetName((ParamDemoWidgetModel m) => m.EnumParam),
                    ParamType = WidgetParameter.ParameterType.Enum,
                    Default = ParamDemoHandler.ParamDemoColor.White.ToStringEnum(),
                    DisplayName = SR.ParamDemoWidgetModelEnumParDisplayName,
                    EnumParamType = typeof(ParamDemoHandler.ParamDemoColor)
                });
            set => _enumParam = value;
        }
    }
}
