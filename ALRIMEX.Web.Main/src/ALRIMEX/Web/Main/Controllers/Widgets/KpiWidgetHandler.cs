/*
 * Builds a dashboard widget with four KPI slots, each with a chosen type, a background colour and
 * a text colour. KpiTypeEnum supplies the type choices from widget lists cached per thread, which
 * are rebuilt when the rights hash changes or the user's culture name differs from the cached one.
 * KpiParams lazily creates the three named parameters of one slot. ParamKPIWidgetModel holds slots
 * 1 to 4 and maps colour names to hex strings. KPIWidgetHandler declares these parameters plus a
 * refresh time, and on render copies matching entries from the parameter dictionary into a fresh
 * model for the _KPIWidget partial view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web.Mvc;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;

namespace ALRIMEX.Web.Main.Controllers.Widgets
{
    // ReSharper disable once InconsistentNaming
    public class KpiTypeEnum : IEnumProvider
    {
        /// <summary>
        /// Cached option lists shared by every instance and request on one thread; Init fills all
        /// four lists together, so index i of values, names and groups describes the same widget model.
        /// </summary>
        [ThreadStatic] private static List<string> _values;
        [ThreadStatic] private static List<string> _names;
        [ThreadStatic] private static List<string> _groups;
        [ThreadStatic] private static List<WidgetModel> _models;
        /// <summary>
        /// Culture display name captured at the last Init on this thread; GetWidgetParameters
        /// compares it with the current user's culture to decide whether the localized names must
        /// be rebuilt.
        /// </summary>
        [field: ThreadStatic] public static string LangCached { get; private set; }
        /// <summary>
        /// Rights-set hash read at the start of Init; CheckRights clears every cache when this is
        /// empty or differs from the current hash.
        /// </summary>
        [ThreadStatic] private static string _rightsHash;

        /// <summary>
        /// Rebuilds every cache from scratch: the rights hash is stored first, then the widget
        /// models are fetched and their name, display name and group display name are appended in
        /// model order, so three models give three entries in each list.
        /// </summary>
        public static void Init()
        {
            _rightsHash = IocContainer.Get<IFunctionalRightProcessor>().CurrentRightsSetHash;
            _models = WidgetModel.GetPossibleWidgets(widgetType =>
                widgetType == WidgetTypeEnum.Virtual ||
                widgetType == WidgetTypeEnum.Virtual ||
                widgetType == WidgetTypeEnum.Virtual);

            _values = new List<string>();
            _names = new List<string>();
            _groups = new List<string>();

            LangCached = LocalizationHelper.CurrentUserCultureInfo.DisplayName;

            foreach (var model in _models)
            {
                _values.Add(model.Name);
                _names.Add(model.DisplayName);
                _groups.Add(model.WidgetGroupDisplayName);
            }
        }

        /// <summary>
        /// Only invalidates; the getters below see the nulls and call Init. With no hash stored
        /// yet, as on first use on a thread or after a reset, the caches are cleared too.
        /// </summary>
        private static void CheckRights()
        {
            // do not check every time fo performance reason
            if (!string.IsNullOrEmpty(_rightsHash) && IocContainer.Get<IFunctionalRightProcessor>().CurrentRightsSetHash == _rightsHash)
            {
                return;
            }
            _values = null;
            _names = null;
            _groups = null;
            _models = null;
            _rightsHash = null;
        }               

        /// <summary>
        /// Every getter runs the same sequence: drop stale caches, rebuild if empty, then return
        /// the cached list instance itself.
        /// </summary>
        public static List<WidgetModel> Models
        {
            get
            {
                CheckRights();
                if (_models == null)
                {
                    Init();
                }
                return _models;
            }
        }

        public IReadOnlyList<string> Values
        {
            get
            {
                CheckRights();
                if (_values == null)
                {
                    Init();
                }
                return _values;
            }
        }

        public IReadOnlyList<string> Names
        {
            get
            {
                CheckRights();
                if (_names == null)
                {
                    Init();
                }
                return _names;
            }
        }
               
        public IReadOnlyList<string> Groups
        {
            get
            {
                CheckRights();
                if (_groups == null)
                {
                    Init();
                }
                return _groups;
            }
        }

        /// <summary>
        /// The first widget name in cached order, or an empty string when no widgets are available.
        /// </summary>
        public static string Default
        {
            get
            {
                CheckRights();
                if (_values == null)
                {
                    Init();
                }
                return _values?.Count > 0 ? _values[0] : "";
            }
        }
    }
       
    /// <summary>
    /// The three configurable parameters of one KPI slot. Each is built on first read and then
    /// reused, and its name joins the property name with the slot number, so slot 2 yields Type2,
    /// Clr2 and TClr2.
    /// </summary>
    public class KpiParams
    {
        private WidgetParameter _kpiTypeParam;
        private WidgetParameter _kpiColorParam;
        private WidgetParameter _kpiTextColorParam;

        public KpiParams(int num)
        {
            KPINum = num;
        }

        public int KPINum { get; set; }

        public WidgetParameter Type
        {
            // Enum parameter whose choices come from KpiTypeEnum; unlike the two colour parameters
            // it sets no Default.
            get => _kpiTypeParam ?? (_kpiTypeParam = new WidgetParameter
            {
                Name = KPIWidgetHandler.GetName((KpiParams m) => m.Type) + KPINum.ToStringInvariant(),
                ParamType = WidgetParameter.ParameterType.Enum,
                DisplayName = string.Format(Cult.Inv(), SR.KPIWidgetHandlerTypeDisplayName, KPINum.ToStringInvariant()),
                EnumParamType = typeof(KpiTypeEnum)
            });
            // Assigning replaces the lazily built parameter; assigning null makes the next read
            // build a fresh one.
            set => _kpiTypeParam = value;
        }

        public WidgetParameter Clr
        {
            // Background colour, White unless set; the text colour below defaults to DBlue.
            get => _kpiColorParam ?? (
                _kpiColorParam = new WidgetParameter
                {
                    Name = KPIWidgetHandler.GetName((KpiParams m) => m.Clr) + KPINum.ToStringInvariant(),
                    ParamType = WidgetParameter.ParameterType.Enum,
                    Default = KpiColor.White.ToStringEnum(),
                    DisplayName = string.Format(Cult.Inv(), SR.KPIWidgetHandlerColorDisplayName, KPINum.ToStringInvariant()),
                    EnumParamType = typeof(KpiColor)
                });
            set => _kpiColorParam = value;
        }

        public WidgetParameter TClr
        {
            get => _kpiTextColorParam ?? (
                _kpiTextColorParam = new WidgetParameter
                {
                    Name = KPIWidgetHandler.GetName((KpiParams m) => m.TClr) + KPINum.ToStringInvariant(),
                    ParamType = WidgetParameter.ParameterType.Enum,
                    Default = KpiColor.DBlue.ToStringEnum(),
                    DisplayName = string.Format(Cult.Inv(), SR.KPIWidgetHandlerTextColorDisplayName, KPINum.ToStringInvariant()),
                    EnumParamType = typeof(KpiColor)
                });
            set => _kpiTextColorParam = value;
        }
    }

    public class ParamKPIWidgetModel
    {
        /// <summary>
        /// A new model starts with four slots numbered 1 to 4, which fixes how many parameter
        /// triples the handler declares and reads.
        /// </summary>
        public List<KpiParams> KPIs { get; } = new List<KpiParams> { new KpiParams(1), new KpiParams(2), new KpiParams(3), new KpiParams(4) };

        /// <summary>
        /// Maps a KpiColor name to a CSS hex colour; a parsed value that matches none of the cases
        /// falls through to the same string DBlue returns.
        /// </summary>
        public static string KpiColorToHex(string val)
        {
            switch (FastEnum.Parse<KpiColor>(val))
            {
                case KpiColor.White:
                    return "#fff";
                case KpiColor.Green:
                    return "#007f64";
                case KpiColor.BGreen:
                    return "#41a940";
                case KpiColor.Purple:
                    return "#6639b7";
                case KpiColor.Blue:
                    return "#009fda";
                case KpiColor.DBlue:
                    return "#004089";
                case KpiColor.Orange:
                    return "#ff5800";
                case KpiColor.Red:
                    return "#ff0000";
                case KpiColor.DGray:
                    return "#4d4f53";
                case KpiColor.MGray:
                    return "#9a9b9c";
                case KpiColor.LGray:
                    return "#e0e1dd";
                case KpiColor.Black:
                    return "#000";
            }

            return "#004089";
        }
    }
       
    public class KPIWidgetHandler : IxnedorBaseController, IWidgetHandler
    {
	    /// <summary>
	    /// Creates a fresh model and, for each slot, copies only the entries present in the
	    /// dictionary. The type value is kept as the raw string, while both colours are parsed into
	    /// KpiColor, and absent entries leave the parameter's Value unset. For example, a
	    /// dictionary holding only Clr3 sets the background of slot 3 and nothing else.
	    /// </summary>
	    public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            var model = new ParamKPIWidgetModel();

            foreach (var p in model.KPIs)
            {
                if (parameters.ContainsKey(p.Type.Name))
                {
                    var val = parameters[p.Type.Name];
                    p.Type.Value = val;
                }
                if (parameters.ContainsKey(p.Clr.Name))
                {
                    var val = parameters[p.Clr.Name];
                    p.Clr.Value = FastEnum.Parse<KpiColor>(val);
                }

                if (parameters.ContainsKey(p.TClr.Name))
                {
                    var val = parameters[p.TClr.Name];
                    p.TClr.Value = FastEnum.Parse<KpiColor>(val);
                }
            }

            return PartialView("_KPIWidget", model);
        }
        
        public IList<WidgetParameter> GetWidgetParameters()
        {
            var model = new ParamKPIWidgetModel();
            var paramList = new List<WidgetParameter>();           

            // The cached type names are localized, so when this thread's cached culture differs
            // from the user's, Init rebuilds them before the parameters are handed out.
            if (KpiTypeEnum.LangCached != LocalizationHelper.CurrentUserCultureInfo.DisplayName)
            {
                KpiTypeEnum.Init();
            }

            // The refresh interval comes first, its default converted from the configured minutes
            // into ticks: 5 minutes becomes 3,000,000,000 ticks. The list then ends with thirteen
            // entries: this one, followed by Type, Clr and TClr for slots 1 to 4.
            paramList.Add(new WidgetParameter { Name = "Rtv", ParamType = WidgetParameter.ParameterType.TimeSpan, Default = TimeSpan.FromMinutes(IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value).Ticks, DisplayName = SR.KpiWidgetHandlerRefreshTimeValue });
            foreach (var p in model.KPIs)
            {
                paramList.Add(p.Type);
                paramList.Add(p.Clr);
                paramList.Add(p.TClr);
            }

            return paramList;
        }        

        public string DisplayName => SR.KPIWidgetHandlerDisplayName;
        public string Description => SR.KPIWidgetHandlerDescription;

        /// <summary>
        /// Returns the name of the member the lambda reads, so m =&gt; m.Clr gives Clr; a body that
        /// is not a plain member access fails the cast with InvalidCastException.
        /// </summary>
        public static string GetName<T, TU>(Expression<Func<T, TU>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            var member = (MemberExpression)expression.Body;
            return member.Member.Name;
        }

        /// <summary>
        /// Fixed metadata: no group, no rights required, and listed as a generic widget.
        /// </summary>
        public string WidgetGroupDisplayName => "";
        public bool NeededRightsGranted => true;
        public WidgetTypeEnum WidgetType => WidgetTypeEnum.Generic;
    }
}
