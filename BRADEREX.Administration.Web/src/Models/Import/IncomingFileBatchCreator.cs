/*
 * Holds the values the incoming file batch create form collects, with display text taken from SR.
 * Type defaults, when the object is built, to the first attachment type named IMPORT_FILE, read
 * through the repository from the IoC container. The validator then requires Type to be non-null,
 * so a batch cannot pass validation unless such a type exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using Newtonsoft.Json;

namespace BRADEREX.Administration.Web.Models.Import
{
	[DisplayResource(typeof(SR))]
	[NonMapped]
	public class IncomingFileBatchCreator : Entity<long>
	{
		public virtual bool IsAllowedToDuplicate
		{
			get;
			set;
		}

		public virtual Structure ImportStructure
		{
			get;
			set;
		}

		/// <summary>
		/// Keyed by string with a nullable time, so an entry may exist without a known modification
		/// time; empty when the form posts none.
		/// </summary>
		public virtual Dictionary<string, DateTime?> LastModifiedDateTime
		{
			get;
			set;
		} = new Dictionary<string, DateTime?>();

		/// <summary>
		/// The initializer runs a repository query for every new instance. FirstOrDefault yields
		/// null when no attachment type has that name.
		/// </summary>
		public virtual AttachmentType Type
		{
			get;
			set;
		} = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(att => att.Name == "IMPORT_FILE");
	}

	public class IncomingFileBatchCreatorValidator : ValidationDefEx<IncomingFileBatchCreator>
	{
		/// <summary>
		/// Type is the only property given a rule. IsAllowedToDuplicate and LastModifiedDateTime
		/// carry no checks either.
		/// </summary>
		public IncomingFileBatchCreatorValidator()
		{
			// Structure is an optional field
			Define(x => x.Type)
				.NotNullable();
		}
	}
}
