using NHibernate.Envers;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;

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
