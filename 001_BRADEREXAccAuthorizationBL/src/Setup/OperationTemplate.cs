using NHibernate.Envers;
using MiroLin.BL;
using MiroLin.BL.BaseEntityIdentity;
using MiroLin.BL.CommonDictionaryAttribute;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EventedCollections;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Тип операции шаблона создания распоряжений
	/// </summary>
	[DisplayEntityName("OperationTemplate", typeof(BRADEREX.AccAuthorization.BL.SR))]
	[ClassId("347DC8AC-FBD7-48CB-8ACA-30BC5A3B0E68")]
	public class OperationTemplate : OperationInfoTemplate<BatchCreationTemplate>
	{

	}

	#endregion

}
