namespace MiroLin.BL.Validation.CustomValidation.IBAN
{
	public enum AccountIDType : byte
	{
		Local = 0,
		Iban = 1,
		FreeForm = 2,
		/// <summary>The bank code and the branch code of a local account number, kept as identifiers of their own (one group).</summary>
		Bank = 3,
		Branch = 4,
	}
}
