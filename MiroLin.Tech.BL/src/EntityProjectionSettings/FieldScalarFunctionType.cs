/*
 * Scalar field functions; the only member has the explicit value 7, so default(0) names no member.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum FieldScalarFunctionType
{
	Coalesce = 7
}
