namespace MiroLin.BL.XEye
{
	/// <summary>Operation contexts of changes to entities under XEye (see IOprnContext).</summary>
	public enum EntityWithXEyeModificationContext
	{
		RestoreFromShadowCopy,
		XEyeInvolved,
		XEyeResetStateAllowed,
		Modification,
		ED,
		AllowXeyeActions
	}
}
