/*
 * Holds the CSS class names and the one inline style used when generating card, table, tab, panel
 * and detail-button markup, so rendering code refers to these names rather than repeating
 * literals. Several values hold more than one space-separated class. Because they are const, their
 * values are compiled into referencing assemblies, which must be rebuilt after a change here.
 */
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public static class Css
    {
        public const string classDetailButtons = "detail-buttons-div";
        public const string classDisplayLabel = "display-card-label";
        public const string classEditLabel = "editor-card-label";
        /// <summary>
        /// Space-separated list: a display field receives display-card-field, disabled and
        /// input-block together.
        /// </summary>
        public const string classDisplayProperty = "display-card-field disabled input-block";
        public const string classEditProperty = "editor-card-field";
        public const string classTextProperty = "form-control input-block text-box";
        public const string classEditableListBox = "listBox state editor field";
        public const string classReadOnlyListBox = "listBox state editor label";
        public const string classActive = "active";
        /// <summary>
        /// Empty string, so the inactive state adds no class at all, in contrast to classActive.
        /// </summary>
        public const string classInactive = "";
        public const string classGroupParent = "parentDiv"; //! Keep for backward compatibility
        public const string classPropertyTable = "detailList";
        public const string classTableDataForLabel = "labelCol";
        public const string classTableDataForData = "dataCol";
        public const string classTableDataNoLabel = "no-label-col";
        public const string classMultiColumnTableTd = "multicolumn-td";
        public const string classResponsiveGridDataForLabel = "labelCell";
        public const string classResponsiveGridDataForData = "dataCell";

        /// <summary>
        /// Empty, as is classTabControlInactiveTabHeader below, so those elements receive no extra
        /// class.
        /// </summary>
        public const string classTabControlArea = "";
        public const string classTabControlHeader = "nav nav-tabs";
        public const string classTabControlContent = "tab-content";
        public const string classTabControlActiveTabHeader = "active";
        public const string classTabControlInactiveTabHeader = "";
        /// <summary>
        /// Active and inactive tab content share tab-pane and fade and differ only by the in and
        /// active classes.
        /// </summary>
        public const string classTabControlActiveTabContent = "tab-pane fade in active";
        public const string classTabControlInactiveTabContent = "tab-pane fade";
        public const string classTabControlExtenderTabHeader = "extender";

        public const string classTabberArea = "tabber";
        public const string classTabberTab = "tabbertab";
        public const string classTabberDefaultTab = "tabbertabdefault";

        public const string classAlignLeft = "align-left";
        public const string classAlignCenter = "align-center";
        public const string classAlignRight = "align-right";

        //*************** panel ***************
        public const string classPanel = "panel panel-default";
        public const string classPanelCollapse = "panel-collapse collapse";
        public const string classPanelAccordion = "panel-group accordion";
        public const string classPanelBody = "panel-body";


        /// <summary>
        /// Mixes behaviour hooks with glyphicon icon classes; the close button is additionally
        /// floated right by pull-right.
        /// </summary>
        public const string classDragDetailButton = "btn-drag-detail control-btn glyphicon glyphicon-option-vertical";
        public const string classCloseDetailButton = "btn-delete-detail control-btn pull-right glyphicon glyphicon-remove";
        public const string classDetailButtonAdd = "btn btn-secondary btn-add-detail";

		public const string classLabelForExtender = "label-for-extender";
		public const string classExtenderCheckBox = "extender-usage-check-box";

        /// <summary>
        /// A class toggle, whereas styleDisplayNone below is a value for a style attribute, not a
        /// class name.
        /// </summary>
        public const string classIsHidden = "hidden";

        public const string styleDisplayNone = "display: none";

    }
}
