namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using System.Collections.Generic;
    using System.Linq;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using Main = ALRIMEX.Web.Main;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;

    /// <summary>
    /// <see cref="IWidgetHandler"/> widgets factory to create a <see cref="KpiChildWidgetModel"/> widget for each <see cref="Account"/> element
    /// </summary>
    public class AccAuthByAccountKpiWidgetsFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {

        #region Finals

        /// <summary>
        /// Each widget name is built as this prefix, then the account id, then HANDLER_SUFFIX; for
        /// account 42 that gives "AccAuthByAccount42Handler".
        /// </summary>
        private const string BASE_WIDGET_HANDLER_NAME = "AccAuthByAccount";

        /// <summary>
        /// The base handler uses this suffix with the prefix to read the account id back out of the
        /// name.
        /// </summary>
        private const string HANDLER_SUFFIX = "Handler";

        #endregion Finals

        #region IVirtualWidgetProvider Members


        /// <summary>
        /// Get all virtual widgets names that this provider can create
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            // Builds one name per account, in the form "<factory type
            // name>#AccAuthByAccount<id>Handler", so GetVirtualWidget can send the name back to
            // this factory. This loads every account id, so the tile count grows with the account
            // table.
            return IocContainer.Get<IRepository<Account, long>>().Queryable.Select(acc => GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + acc.Id.ToStringInvariant() + HANDLER_SUFFIX).ToList();
        }

        /// <summary>
        /// Creates all virtual widgets this provider can
        /// </summary>
        /// <returns>All <see cref="IWidgetHandler"/> this provider can create vey the widgets' names as key</returns>
        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            // Builds a handler for each name; each handler looks up its account code only when it
            // is first shown.
            return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }

        /// <summary>
        /// Returns null for any name this factory did not make, so other providers get a chance to
        /// handle it.
        /// </summary>
        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null) throw new System.ArgumentNullException(nameof(widgetName));

            // A name with no '#' or with more than one '#' gives a part count other than 2 and is
            // rejected.
            var nameParts = widgetName.Split('#');
            //Check if the widget belongs to this factory (because each BaseVirtualWidgetsFactory recognize their widgets by the first order! All BaseVirtualWidgetsFactory objects' widget names must be unique)
            if (nameParts.Length != 2 || nameParts[0] != GetType().Name)
                return null;
            // Only the part after '#' goes to the handler; the factory type name is used only for
            // routing here.
            return new AccAuthByAccountKpiVirtualWidgetHandler(nameParts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
        }

        #endregion IVirtualWidgetProvider Members
    }

    /// <summary>
    /// A <see cref="IWidgetHandler"/> to create a <see cref="KpiChildWidgetModel"/> by a <see cref="Account"/>
    /// </summary>
    public class AccAuthByAccountKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<AccAuth, long>
    {
        /// <summary>
        /// Cache for the account code; filled on first read of AccountCode.
        /// </summary>
        private string _accountCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccAuthByAccountKpiVirtualWidgetHandler"/> class.
        /// </summary>
        public AccAuthByAccountKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccAuthByAccountKpiVirtualWidgetHandler"/> class.
        /// </summary>
        /// <param name="WidgetName">Name of the widget.</param>
        /// <param name="BaseWidgetHandlerName">Name of the base widget handler.</param>
        /// <param name="HandlerSuffix">The handler suffix.</param>
        public AccAuthByAccountKpiVirtualWidgetHandler(string WidgetName, string BaseWidgetHandlerName, string HandlerSuffix)
            : base(WidgetName, BaseWidgetHandlerName, HandlerSuffix, str => long.Parse(str))
        {
        }

        /// <summary>
        /// Implement to fill the count of this widget
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="urlHelper">The URL helper.</param>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
        {
            // KPIBy is the account id, parsed with long.Parse from the widget name.
            var Count = IocContainer.Get<IRepository<AccAuth, long>>().Queryable.Count(a => a.Account.Id == KPIBy);
            KpiChildWidgetModel widget = new KpiChildWidgetModel();
            widget.Header = WidgetGroupDisplayName;
            widget.KPIs = new List<string>() { Count.ToStringInvariant() };
            // AccountCode uses First(), so if the account was deleted after the names were listed,
            // this throws.
            widget.Footer = AccountCode;
            // The list is filtered on the same account id path as the count.
            widget.ClickUrl = GetUrl((AccAuth accauth) => accauth.Account.Id);
            return widget;
        }

        /// <summary>
        /// Get the AccountCode 
        /// </summary>
        private string AccountCode { get { return _accountCode ?? (_accountCode = IocContainer.Get<IRepository<Account, long>>().Queryable.Where(acc => acc.Id == KPIBy).Select(acc => acc.Code).First()); } }

        /// <summary>
        /// Gets the display name (<see cref="SR.DelegationsByAccount "/> + "{DisplayName}").
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName { get { return string.Format(Cult.Inv(), Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, AccountCode); } }
        /// <summary>
        /// Gets the description (<see cref="Main.SR.WidgetToDisplay "/> + <see cref="DisplayName"/>).
        /// </summary>
        /// <value>The description.</value>
        public override string Description { get { return Main.SR.WidgetToDisplay + DisplayName; } }
        /// <summary>
        /// Gets the display name of the widget group
        /// </summary>
        public override string WidgetGroupDisplayName { get { return SR.DelegationsByAccount; } }

        /// <summary>
        /// Gets if current user/group has all needed <see cref="FunctionalRight"/>
        /// </summary>
        /// <value><c>true</c> if [needed rights granted]; otherwise, <c>false</c>.</value>
        public override bool NeededRightsGranted
        {
            get
            {
                List<string> RightExpressions = new List<string>();
                RightExpressions.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
                RightExpressions.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccountRights>(typeof(ReadRight)));
                // The tile needs read rights on both delegations and accounts; either one missing
                // hides it.
                return !new RequireAllFunctionalRightPolicy(RightExpressions).Enforce(null, null).ViolationOccured;
            }
        }
    }
}
