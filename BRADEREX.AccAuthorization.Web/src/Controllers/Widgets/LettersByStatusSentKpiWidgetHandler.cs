namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using BRADEREX.AccAuthorization.BL.Letters;
    using Main = ALRIMEX.Web.Main;
    using SRBl = BRADEREX.AccAuthorization.BL.SR;
    using System.Linq;

    /// <summary>
    /// A <see cref="IWidgetHandler"/> to create a <see cref="KpiChildWidgetModel"/> of <see cref="AccAuthLetter"/> by <see cref="AccAuthLetter.Sent"/>
    /// </summary>
    public class LettersByStatusSentKpiWidgetHandler : BaseKpiChildWidgetHandler
    {
        /// <summary>
        /// Implement to fill the count of this widget
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="urlHelper">The URL helper.</param>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
        {
            // Counts letters flagged Sent, whatever their other flags are, so one letter can count
            // in more than one status tile.
            var Count = IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Count(l => l.Sent == true);
            KpiChildWidgetModel widget = new KpiChildWidgetModel();
            widget.Header = WidgetGroupDisplayName;
            widget.KPIs = new List<string>() { Count.ToStringInvariant() };
            // The footer uses the same resource as the display name, so the tile label and the
            // widget picker label stay the same.
            widget.Footer = SRBl.Sent;
            // The true argument is the filter value, so the list opens showing only sent letters,
            // matching the count.
            widget.ClickUrl = GetUrl((AccAuthLetter letter) => letter.Sent, true);
            return widget;
        }

        /// <summary>
        /// Gets the display name (<see cref="SRBl.Sent "/> + "{DisplayName}").
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName { get { return string.Format(Cult.Inv(), Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, SRBl.Sent); } }
        /// <summary>
        /// Gets the description (<see cref="Main.SR.WidgetToDisplay "/> + <see cref="DisplayName"/>).
        /// </summary>
        /// <value>The description.</value>
        public override string Description { get { return Main.SR.WidgetToDisplay + DisplayName; } }
        /// <summary>
        /// Gets the type of the widget
        /// </summary>
        public override WidgetTypeEnum WidgetType { get { return WidgetTypeEnum.Virtual; } }
        /// <summary>
        /// Gets the display name of the widget group
        /// </summary>
        public override string WidgetGroupDisplayName { get { return SR.LettersByStatus; } }

        /// <summary>
        /// Gets if current user/group has all needed <see cref="FunctionalRight"/>
        /// </summary>
        /// <value><c>true</c> if [needed rights granted]; otherwise, <c>false</c>.</value>
        public override bool NeededRightsGranted
        {
            get
            {
                List<string> RightExpressions = new List<string>();
                RightExpressions.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthLetterRights>(typeof(ReadRight)));
                // Only letter read rights are needed, since the count touches no other entity.
                return !new RequireAllFunctionalRightPolicy(RightExpressions).Enforce(null, null).ViolationOccured;
            }
        }
    }
}
