using MiroLin.Tech.BL.FullText;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Поля для FT-индекса объекта <see cref="GeneralFeeIdentificationRule"/>
	/// </summary>
	public class GeneralFeeIdentificationRuleFTFields : FullTextFieldsContainer<GeneralFeeIdentificationRule>
	{
	}
}
