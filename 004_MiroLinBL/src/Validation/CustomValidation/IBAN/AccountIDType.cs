namespace MiroLin.BL.Validation.CustomValidation.IBAN
{
	public enum AccountIDType : byte
	{
		Local = 0,
		Iban = 1,
		FreeForm = 2,
	}
}
