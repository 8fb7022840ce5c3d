namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using Main = ALRIMEX.Web.Main;
    using BRADEREX.GeneralSetup.BL;

    /// <summary>
    /// A <see cref="IWidgetHandler"/> to create a <see cref="KpiChildWidgetModel"/> by a <see cref="BankBranch"/>
    /// </summary>
    public class  AccAuthByBranchKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<AccAuth, int>
    {
        /// <summary>
        /// Cache for the branch code; filled on first read of BranchCode and reused by the footer
        /// and the display name of this instance.
        /// </summary>
        private string _branchCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccAuthByBranchKpiVirtualWidgetHandler"/> class.
        /// </summary>
        public AccAuthByBranchKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccAuthByBranchKpiVirtualWidgetHandler"/> class.
        /// </summary>
        /// <param name="WidgetName">Name of the widget.</param>
        /// <param name="BaseWidgetHandlerName">Name of the base widget handler.</param>
        /// <param name="HandlerSuffix">The handler suffix.</param>
        public AccAuthByBranchKpiVirtualWidgetHandler(string WidgetName, string BaseWidgetHandlerName, string HandlerSuffix)
            : base(WidgetName, BaseWidgetHandlerName, HandlerSuffix, int.Parse)
        {
        }

        /// <summary>
        /// Implement to fill the count of this widget
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="urlHelper">The URL helper.</param>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // Counts delegations whose account's master belongs to the branch whose id is KPIBy,
            // the number parsed from this widget's name with int.Parse.
            var Count = IocContainer.Get<IRepository<AccAuth, long>>().Queryable.Count(a => a.Account.Master.Branch.Id == KPIBy);
            KpiChildWidgetModel widget = new KpiChildWidgetModel();
            widget.Header = WidgetGroupDisplayName;
            widget.KPIs = new List<string>() { Count.ToStringInvariant() };
            // BranchCode runs First(), so a KPIBy with no matching branch throws here instead of
            // showing an empty footer.
            widget.Footer = BranchCode;
            // The click URL filters the delegation list on the same property path the count uses,
            // so the list matches the number shown.
            widget.ClickUrl = GetUrl((AccAuth accauth) => accauth.Account.Master.Branch.Id);
            return widget;
        }

        /// <summary>
        /// Get the BranchCode 
        /// </summary>
        private string BranchCode { get { return _branchCode ?? (_branchCode = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Where(branch => branch.Id == KPIBy).Select(branch => branch.Code).First()); } }

        /// <summary>
        /// Gets the display name (<see cref="SR.DelegationsByBranch "/> + "{DisplayName}").
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName { get { return string.Format(Cult.Inv(), Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, BranchCode); } }
        /// <summary>
        /// Gets the description (<see cref="Main.SR.WidgetToDisplay "/> + <see cref="DisplayName"/>).
        /// </summary>
        /// <value>The description.</value>
        public override string Description { get { return Main.SR.WidgetToDisplay + DisplayName; } }
        /// <summary>
        /// Gets the display name of the widget group
        /// </summary>
        public override string WidgetGroupDisplayName { get { return SR.DelegationsByBranch; } }

        /// <summary>
        /// Gets if current user/group has all needed <see cref="FunctionalRight"/>
        /// </summary>
        /// <value><c>true</c> if [needed rights granted]; otherwise, <c>false</c>.</value>
        public override bool NeededRightsGranted
        {
            // Both read rights are needed because the count walks from the delegation to the
            // account and on to the branch.
            get
            {
                List<string> RightExpressions = new List<string>();
                RightExpressions.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
                RightExpressions.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BankBranchRights>(typeof(ReadRight)));
                // RequireAll means a missing right on either entity hides the tile.
                return !new RequireAllFunctionalRightPolicy(RightExpressions).Enforce(null, null).ViolationOccured;
            }
        }
    }
}
