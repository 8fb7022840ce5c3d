/*
 * Stores a table's read, edit, add and delete rights as a flags value in
 * ModelMetadata.AdditionalValues when Process runs.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class TableCRUDRightsAttribute : Attribute, IMetadataAttribute
	{
		public const string CRUD_RIGHTS = "CRUDRigts";

		[Flags]
		public enum CRUDRights
		{
			Undefined = 0,
			ReadOnly = 1,
			CanEdit = 2,
			CanAdd = 4,
			CanDelete = 8
		}

		internal CRUDRights Rights { get; set; }

		public TableCRUDRightsAttribute(CRUDRights rights)
		{
			Rights = rights;
		}

		public void Process(ModelMetadata metadata)
		{
			if (metadata == null) { throw new ArgumentNullException(nameof(metadata)); }

			// Undefined is not stored, so readers see no key rather than a zero value.
			if (Rights != CRUDRights.Undefined)
			{
				metadata.AdditionalValues.Add(CRUD_RIGHTS, Rights);
			}
		}
	}
}
