/*
 * Metadata attribute that ties a property to a PageGroup and to the pages it appears on. The
 * constructor registers the page with the group if the group does not already hold it. Process
 * writes the group, and each listed page, into ModelMetadata.AdditionalValues keyed by Id.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class PageGroupAttribute : Attribute, IMetadataAttribute
    {
        internal PageGroup PageGroup { get; set; }

        private IList<Page> _mPages = null;

        /// <summary>
        /// The list is created on first access, so Pages is never null.
        /// </summary>
        internal IList<Page> Pages => _mPages ?? (_mPages = new List<Page>());

        public PageGroupAttribute(PageGroup pageGroup, Page page)
        {
            if (pageGroup == null) throw new ArgumentNullException("pageGroup");
            if (!pageGroup.Pages.Contains(page))
                pageGroup.AddPage(page);
            PageGroup = pageGroup;
            Pages.Add(page);
        }

        #region IMetadataAttribute implementation

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null) throw new ArgumentNullException("metadata");

            // The group Id is added without a check, so processing the same metadata twice throws.
            metadata.AdditionalValues.Add(PageGroup.Id, PageGroup);

            foreach (var page in Pages)
            {
                // Pages can repeat, for example when the same page is appended twice. This check
                // keeps one entry per page Id.
                if (!metadata.AdditionalValues.ContainsKey(page.Id))
                {
                    metadata.AdditionalValues.Add(page.Id, page);
                }
            }
        }

        #endregion
    }
}
