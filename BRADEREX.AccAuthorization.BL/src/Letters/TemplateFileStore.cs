/*
 * Declares the letter-template file store entity, typed by LetterCategory, together with its
 * NHibernate mapping and validator. All three only call their base constructors, so storage,
 * mapping and validation come from BaseFileStore, BaseFileStoreNhibMap and BaseFileStoreValidator.
 */
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.BL.Localization;

using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;

using MiroLin.BL;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	/// <summary>
	/// Represents a file store for LetterTemplate
	/// </summary>
	[DisplayEntityName(nameof(TemplateFileStore), typeof(SR))]
	[DisplayResource(typeof(GeneralSetup.BL.SR))]
	[ClassId("1B0D2AEC-AAF0-49B7-A244-D94085D1FF3D")]
	public class TemplateFileStore : BaseFileStore<LetterCategory>
	{
		public TemplateFileStore() :
			base()
		{ }
	}


	/// <summary>
	/// The mapping and the validator are tied to TemplateFileStore through their generic arguments,
	/// so a change to the entity's category type must be repeated here.
	/// </summary>
	public class TemplateFileStoreNhibMap : BaseFileStoreNhibMap<TemplateFileStore, LetterCategory>
	{
		public TemplateFileStoreNhibMap() :
			base()
		{ }
	}


	public class TemplateFileStoreValidator : BaseFileStoreValidator<TemplateFileStore>
	{
		public TemplateFileStoreValidator() : base() { }
	}
}
