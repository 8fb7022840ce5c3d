/*
 * Describes one group of properties on a generated card. It holds the group's title, its panel
 * heading HTML, the ids used in element ids, its display flags, its content attributes, its
 * rendering delegates and its layout builder. Id and GrpId are random numbers drawn on first read.
 * Id can be swapped for a fresh value between StartDisplay and EndDisplay, which must be called as
 * a pair. The heading markup is rebuilt on each read from the current Id, IsActive and Text.
 * Static helpers find a property's group keys among the metadata AdditionalValues keys that start
 * with the Group_ prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public class PropertyGroup : IPropertyGroup
    {
        private const string SHOW_AS_TABLE_PROPERTY = "ShowAsTable";

        /// <summary>
        /// Prefix shared by the generated element ids and by the metadata keys that GetGroupKey and
        /// GetGroupKeys look for, so a key such as Group_42 marks a property as belonging to a
        /// group.
        /// </summary>
        public const string GROUP_PROPERTY = "Group_";

        /// <summary>
        /// Format slots: {0} is the Id used in the collapse target and in aria-controls, {1} is the
        /// aria-expanded value, and {2} is the title text.
        /// </summary>
        public const string DEFAULT_HTML_STRING = @"<div class='panel-heading' role='tab'>
                <h4 class='panel-title'><a data-toggle='collapse' href='#Group_{0}' aria-expanded='{1}' aria-controls='Group_{0}'>{2}</a></h4>
            </div>";

        /// <summary>
        /// Zero means no Id has been drawn yet, so the Id getter generates one on first read.
        /// </summary>
        private long _mId;

        private long _mGroupingId;

        /// <summary>
        /// Holds the Id saved by StartDisplay so that EndDisplay can put it back.
        /// </summary>
        private long _tmpId;

        private readonly Func<string> _getText;

        private string _mTmpHtmlString;

        private readonly string _mHtmlString;

        internal long Id
        {
            get
            {
                if (_mId == 0)
                {
                    _mId = GetId();
                }

                return _mId;
            }
        }

        /// <summary>
        /// Kept apart from Id so that GroupingId stays the same while StartDisplay replaces Id.
        /// </summary>
        private long GrpId
        {
            get
            {
                if (_mGroupingId == 0)
                {
                    _mGroupingId = GetId();
                }

                return _mGroupingId;
            }
        }

        /// <summary>
        /// Returns a non-negative number taken from the hash code of a new GUID.
        /// </summary>
        private static long GetId()
        {
            return Math.Abs(Guid.NewGuid().GetHashCode());
        }





        /// <summary>
        /// Forces the current Id to exist, stores it, then assigns a fresh one, so ids built during
        /// this display (GroupTextId, the heading HTML) differ from earlier ones. Calling
        /// EndDisplay without this first restores zero, and the next read of Id draws a new value.
        /// </summary>
        internal void StartDisplay()
        {
            _tmpId = Id;
            _mId = GetId();
        }

        internal void EndDisplay()
        {
            _mId = _tmpId;
        }


        #region IPropertyGroup Members

        public string Text => _getText();

        public bool IsInGroupBox { get; }

        public bool ShowAsTable { get; set; }

        /// <summary>
        /// Example: a GrpId of 77 gives Group_77. An Id of 12345 gives a GroupTextId of Group_12345
        /// and a GroupShowAsTableId of Group_12345_ShowAsTable.
        /// </summary>
        public string GroupingId => GROUP_PROPERTY + GrpId.ToStringInvariant();

        public string CustomGroupId { get; set; }

        public string GroupTextId => GROUP_PROPERTY + Id.ToStringInvariant();

        public string GroupShowAsTableId => GroupTextId + "_" + SHOW_AS_TABLE_PROPERTY;

        public bool IsActive { get; internal set; }

        public bool IsInGroupDiv { get; set; }

        public string PanelCustomClass { get; set; }

        /// <summary>
        /// Writing stores an override and leaves the constructor's htmlString in place; reading
        /// rebuilds the result each time.
        /// </summary>
        public string HtmlString
        {
            get { return GetHtmlString(); }
            set { _mTmpHtmlString = value; }
        }

        /// <summary>
        /// The first match wins. A non-blank value set through HtmlString comes first, formatted
        /// with the Id when it contains {0}, which is the only argument supplied. Next is the
        /// constructor htmlString, used as given. Last is DEFAULT_HTML_STRING. Example: Id 5,
        /// IsActive false and Text Details give href #Group_5, aria-expanded false and the link
        /// text Details.
        /// </summary>
        private string GetHtmlString()
        {
            if (!string.IsNullOrWhiteSpace(_mTmpHtmlString))
            {
                if (!string.IsNullOrWhiteSpace(_mTmpHtmlString) && _mTmpHtmlString.IndexOf("{0}", StringComparison.Ordinal) >= 0)
                {
                    return string.Format(Cult.Inv(), _mTmpHtmlString, Id.ToStringInvariant());
                }

                return _mTmpHtmlString;
            }

            return _mHtmlString ?? string.Format(Cult.Inv(), DEFAULT_HTML_STRING, Id.ToStringInvariant(), IsActive ? "true" : "false", Text);
        }

        internal IDictionary<string, object> ContentAtributes { get; set; }

        private object _mContentAtributesObject;
        /// <summary>
        /// The conversion runs only when a different object is assigned, so assigning the same
        /// instance again keeps the existing dictionary. Null clears both the object and the
        /// dictionary.
        /// </summary>
        private object ContentAtributesObject
        {
            get { return _mContentAtributesObject; }
            set
            {
                if (value == null)
                {
                    ContentAtributes = null;
                    _mContentAtributesObject = null;
                    return;
                }

                if (value != _mContentAtributesObject)
                {
                    _mContentAtributesObject = value;
                    ContentAtributes = HtmlHelper.AnonymousObjectToHtmlAttributes(value);
                }
            }
        }

        internal bool IsAddContentAttributes { get; set; }

        /// <summary>
        /// The doAdd flag is stored as given in IsAddContentAttributes; code that reads the
        /// property decides how it is applied.
        /// </summary>
        public void AddContentAttributes(object attributes, bool doAdd = false)
        {
            ContentAtributesObject = attributes;
            IsAddContentAttributes = doAdd;
        }

        internal GetHtmlStringFromDelegate GetHtmlStringFrom { get; set; }

        internal GetHtmlStringFromDelegateView GetHtmlStringFromView { get; set; }

        public GetSimplePropertyDelegate GetSimpleProperty { get; set; }

        public GetComplexPropertyDelegate GetComplexProperty { get; set; }

        public IGeneralLayoutBuilder LayoutBuilder { get; set; }

        /// <summary>A group without a title.</summary>
        public PropertyGroup()
            : this(null)
        {
        }

        public PropertyGroup(
            Func<string> getTextFunc,
            GetHtmlStringFromDelegate getHtmlStringFrom = null,
            GetSimplePropertyDelegate getSimpleProperty = null,
            GetComplexPropertyDelegate getComplexProperty = null,
            string htmlString = null)

        {
            // A null text function becomes one that returns an empty string, so Text never invokes
            // a null delegate.
            _getText = getTextFunc ?? (() => string.Empty);
            _mHtmlString = htmlString;
            GetHtmlStringFrom = getHtmlStringFrom;
            GetSimpleProperty = getSimpleProperty;
            GetComplexProperty = getComplexProperty;
            // Groups are wrapped in a group div unless a later constructor or setter turns this
            // off.
            IsInGroupDiv = true;
        }

        public PropertyGroup(
            Func<string> getTextFunc,
            IGeneralLayoutBuilder layoutBuilder,
            string htmlString = null,
            bool isInGroupBox = false,
            bool isInGroupDiv = true,
            string panelCustomClass = null,
            bool isActive = true,
            string customGroupId = null
)
            : this(getTextFunc, null, null, null, htmlString)
        {
            IsActive = isActive;
            // This overload requires a layout builder and throws ArgumentNullException when none
            // is given.
            LayoutBuilder = layoutBuilder ?? throw new ArgumentNullException(nameof(layoutBuilder));
            IsInGroupBox = isInGroupBox;
            IsInGroupDiv = isInGroupDiv;
            PanelCustomClass = panelCustomClass;
            // Blank or whitespace ids are stored as null, so callers only need to test for null.
            CustomGroupId = !string.IsNullOrWhiteSpace(customGroupId) ? customGroupId : null;

        }

        public PropertyGroup(
            Func<string> text,
            bool editable,
            string htmlString = null,
            bool isInGroupBox = false,
            bool isActive = true,
            bool isInGroupDiv = true,
            string panelCustomClass = null
                )
            : this(text, null, null, null, htmlString)
        {
            // Unlike the overload above, this one always builds a TableLayoutBuilder from the
            // editable flag and leaves CustomGroupId unset.
            LayoutBuilder = new TableLayoutBuilder(editable);
            IsInGroupBox = isInGroupBox;
            IsActive = isActive;
            IsInGroupDiv = isInGroupDiv;
            PanelCustomClass = panelCustomClass;

        }

        public string GetHtmlInGroupBox(string groupContent)
        {
            if (!IsInGroupBox)
            {
                return groupContent;
            }

            // HtmlString falls back to the default heading. It is blank only when the constructor
            // received a blank but non-null htmlString and no override was set, and only then does
            // the group box get Text as its title.
            return new GroupBoxBuilder(groupContent, string.IsNullOrWhiteSpace(HtmlString) ? Text : null).ToHtml().ToString();
        }

        public static string GetGroupKey(ModelMetadata p)
        {
            if (p == null)
            {
                throw new ArgumentNullException(nameof(p));
            }

            // Returns the first key with the Group_ prefix in the dictionary's enumeration order,
            // or null when the property has none.
            return p.AdditionalValues.Keys.FirstOrDefault(k => k.StartsWith(GROUP_PROPERTY, StringComparison.Ordinal));
        }

        public static string GetGroupKey(ViewProperty p)
        {
            if (p == null)
            {
                throw new ArgumentNullException(nameof(p));
            }

            return p.Metadata.AdditionalValues.Keys.FirstOrDefault(k => k.StartsWith(GROUP_PROPERTY, StringComparison.Ordinal));
        }

        public static IEnumerable<string> GetGroupKeys(ViewProperty p)
        {
            if (p == null)
            {
                throw new ArgumentNullException(nameof(p));
            }

            // The filter is lazy: the keys are read when the result is enumerated, not when this
            // method returns.
            return p.Metadata.AdditionalValues.Keys.Where(k => k.StartsWith(GROUP_PROPERTY, StringComparison.Ordinal));
        }

        public static bool IsInGroup(ViewProperty p)
        {
            // A null property makes GetGroupKey throw ArgumentNullException.
            return GetGroupKey(p) != null;
        }

        /// <summary>
        /// Applies only when LayoutBuilder is a TableLayoutBuilder and does nothing for other
        /// builders. Returns this so that calls can be chained.
        /// </summary>
        public PropertyGroup SetLableAlignment(HorizontalAlignment align)
        {
            (LayoutBuilder as TableLayoutBuilder)?.SetLableAlignment(align);
            return this;
        }

        /// <summary>
        /// Same rule as SetLableAlignment, applied to the data cells.
        /// </summary>
        public PropertyGroup SetDataAlignment(HorizontalAlignment align)
        {
            (LayoutBuilder as TableLayoutBuilder)?.SetDataAlignment(align);
            return this;
        }
        #endregion
    }
}
