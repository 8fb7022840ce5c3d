namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using System.Collections.Generic;
    using System.Linq;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using BRADEREX.AccAuthorization.BL.Letters;
    using Main = ALRIMEX.Web.Main;
    using SRBl = BRADEREX.AccAuthorization.BL.SR;

    /// <summary>
    /// A <see cref="IWidgetHandler"/> to create a <see cref="KpiChildWidgetModel"/> of <see cref="AccAuthLetter"/> by <see cref="AccAuthLetter.Archived"/>
    /// </summary>
    public class LettersByStatusArchivedKpiWidgetHandler : BaseKpiChildWidgetHandler
    {
        /// <summary>
        /// Implement to fill the count of this widget
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="urlHelper">The URL helper.</param>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
        {
            // Counts on Archived alone, so archived letters can also appear in the Sent or
            // Confirmed tiles.
            var Count = IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Count(l => l.Archived == true);
            KpiChildWidgetModel widget = new KpiChildWidgetModel();
            widget.Header = WidgetGroupDisplayName;
            widget.KPIs = new List<string>() { Count.ToStringInvariant() };
            // The footer matches the display name resource.
            widget.Footer = SRBl.Archived;
            // The true argument filters the list to archived letters, so it agrees with the count.
            widget.ClickUrl = GetUrl((AccAuthLetter letter) => letter.Archived, true);
            return widget;
        }

        /// <summary>
        /// Gets the display name (<see cref="SRBl.Archived "/> + "{DisplayName}").
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName { get { return string.Format(Cult.Inv(), Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, SRBl.Archived); } }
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
                // The tile is shown only when the letter read right is granted.
                return !new RequireAllFunctionalRightPolicy(RightExpressions).Enforce(null, null).ViolationOccured;
            }
        }
    }
}
