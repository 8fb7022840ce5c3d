/*
 * Requires DtsIdentifierCode to be non-null and non-empty; its length limit and uniqueness come
 * from the mapping.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	public class IdentifierType2PaymentValidator : EntityExtenderValidator<IdentifierType2Payment, IdentifierType,
		short>
	{
		public IdentifierType2PaymentValidator()
		{
			Define(e => e.DtsIdentifierCode).NotNullableAndNotEmpty();
		}
	}
}
