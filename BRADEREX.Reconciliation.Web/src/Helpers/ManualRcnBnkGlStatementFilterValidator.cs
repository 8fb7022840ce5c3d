using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	/// <summary>
	/// Класс валидации фильтра для Bank-GL Statement
	/// </summary>
	[FilterValidatorApplicability(EntityPathSuffix = "*", EntityId = ManualRcnBnkGlStatement.CLASS_ID)]
	public class ManualRcnBnkGlStatementFilterValidator : BnkGLBaseStatementFilterValidator
	{
	}
}
