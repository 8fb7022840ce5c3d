/*
 * Stores a rowspan in AdditionalValues under the key "rowspan" as text from ToStringInvariant when
 * processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public sealed class TableRowspanAttribute : Attribute, IMetadataAttribute
	{
		public TableRowspanAttribute(int rowspan)
		{
			this.Rowspan = rowspan;
		}
		public int Rowspan { get; }

		public void Process(ModelMetadata metadata)
		{
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

			// The key is a literal written inline rather than a named constant, so readers must
			// use the exact spelling "rowspan".
			metadata.AdditionalValues.Add("rowspan", this.Rowspan.ToStringInvariant());
		}
	}
}
