/*
 * Wraps the HTML of a shared layout builder in a div, which gets an id when parentDivId is set, to
 * render an entity card. When the card is tied to a property name, that name is pushed onto the
 * layout builder only while it renders and is then put back. Other users of the same layout
 * builder therefore see its own property name unchanged.
 */
using System;
using System.Web.Mvc;
using JetBrains.Annotations;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class EntityCardBuilder
    {
        #region Properties

        /// <summary>
        /// A null or whitespace value leaves the layout builder's own property name in effect.
        /// </summary>
        private string ForPropertyName { get; }
        internal ILayoutBuilder LayoutBuilder { get; set; }
        public string parentDivId { get; set; }
        #endregion
        #region Constructors

        private EntityCardBuilder() { }

        public EntityCardBuilder([NotNull] ILayoutBuilder layoutBuilder)
        {
            LayoutBuilder = layoutBuilder ?? throw new ArgumentNullException(nameof(layoutBuilder));
        }

        internal EntityCardBuilder([NotNull] ILayoutBuilder layoutBuilder, string forPropertyName) : this(layoutBuilder)
        {
            ForPropertyName = forPropertyName;
        }

        #endregion
        #region Methods

        /// <summary>
        /// ForPropertyName is swapped only when it is set and differs by ordinal comparison. The
        /// finally block restores the old value even if GetHtmlString throws.
        /// </summary>
        private string GetLayoutHtmlString()
        {
            var oldForPropertyName = LayoutBuilder.ForPropertyName;

            bool isForPropertyNameChanged = !string.IsNullOrWhiteSpace(ForPropertyName) &&
                                            string.CompareOrdinal(ForPropertyName, oldForPropertyName) != 0;
            try
            {
                if (isForPropertyNameChanged)
                {
                    LayoutBuilder.ForPropertyName = ForPropertyName;
                }
                return LayoutBuilder.GetHtmlString();
            }
            finally
            {
                if (isForPropertyNameChanged)
                {
                    LayoutBuilder.ForPropertyName = oldForPropertyName;
                }
            }
        }

        public MvcHtmlString ToHtml()
        {
            var divBuilder = new TagBuilder("div") { InnerHtml = GetLayoutHtmlString() };
            if (!string.IsNullOrWhiteSpace(parentDivId))
            {
                divBuilder.MergeAttribute("id", parentDivId);
            }
            return new MvcHtmlString(divBuilder.ToString());
        }

        /// <summary>
        /// The argument is stored in parentDivId, so the id also sticks for later ToHtml calls. A
        /// non-string argument clears it.
        /// </summary>
        public MvcHtmlString ToHtml(object o)
        {
            parentDivId = o as string;
            return ToHtml();
        }
        #endregion
    }
}
