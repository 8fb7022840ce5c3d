namespace MiroLin.BL.Validation
{
	/// <summary> Operation contexts that steer entity validation. </summary>
	public enum EntityValidationContext
	{
		Save,
		Skip,
		Disable,
		SkipOptionalValidation,
	}
}
