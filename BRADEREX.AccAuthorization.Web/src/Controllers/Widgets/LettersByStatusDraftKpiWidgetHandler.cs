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
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Widgets;
    using BRADEREX.AccAuthorization.BL.Letters;
    using Main = ALRIMEX.Web.Main;
    using SRBl = BRADEREX.AccAuthorization.BL.SR;

    /// <summary>
    /// A <see cref="IWidgetHandler"/> to create a <see cref="KpiChildWidgetModel"/> of <see cref="AccAuthLetter"/> by all false flags
    /// </summary>
    public class LettersByStatusDraftKpiWidgetHandler : BaseKpiChildWidgetHandler
    {
        /// <summary>
        /// Implement to fill the count of this widget
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="urlHelper">The URL helper.</param>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
        {
            // Gives "false"; the list filter expects the boolean as lowercase text, and ToString
            // alone would give "False".
            string boolValue = false.ToString().ToLowerInvariant();
            // A draft has no single flag, so the link needs four filters, one for each status flag
            // set to false, while the other tiles use a single-property GetUrl.
            var filters = new FilterInfo[]
            {
                new FilterInfo() { PPI = PropertyPathInfo.Create((AccAuthLetter l) => l.Archived), Operator = FilterOperator.Equal, Value = boolValue },
                new FilterInfo() { PPI = PropertyPathInfo.Create((AccAuthLetter l) => l.Sent), Operator = FilterOperator.Equal, Value = false.ToString().ToLowerInvariant() },
                new FilterInfo() { PPI = PropertyPathInfo.Create((AccAuthLetter l) => l.Inconsistent), Operator = FilterOperator.Equal, Value = boolValue },
                new FilterInfo() { PPI = PropertyPathInfo.Create((AccAuthLetter l) => l.ConfirmedByBank), Operator = FilterOperator.Equal, Value = boolValue }
            };

            // Must test the same four flags as the filters above, or the count and the linked list
            // will differ.
            var Count = IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Count(letter => !letter.Archived && !letter.Sent && !letter.Inconsistent && !letter.ConfirmedByBank);
            // Builds the list task key from the controller name without its "Controller" suffix,
            // plus '#', plus the entity's full type name, giving "AccAuthLetters#" followed by the
            // full name of AccAuthLetter.
            var url = ControllerTools.GetListTaskLink("AccAuthLettersController".Replace("Controller", "") + '#' + typeof(AccAuthLetter).FullName);

            // The footer uses AccAuthLetterDraft, the same resource as DisplayName.
            KpiChildWidgetModel widget = new KpiChildWidgetModel()
            {
                Header = WidgetGroupDisplayName,
                KPIs = new List<string>() { Count.ToStringInvariant() },
                Footer = SRBl.AccAuthLetterDraft,
                ClickUrl = GetUrl(url, filters)
            };
            return widget;
        }

        /// <summary>
        /// Gets the display name (<see cref="SRBl.AccAuthLetterDraft"/> + "{DisplayName}").
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName { get { return string.Format(Cult.Inv(), Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, SRBl.AccAuthLetterDraft); } }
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
                // Only the letter read right is needed, like the other status tiles.
                return !new RequireAllFunctionalRightPolicy(RightExpressions).Enforce(null, null).ViolationOccured;
            }
        }
    }
}
