/*
 * Validation scopes, where Insert is 0 and so is the default, and Delete is -1.
 */
namespace MiroLin.BL
{
	public enum ValidationScope
	{
		Delete = -1,
		Insert = 0,
		Update = 1
	}
}
