/*
 * Validates filter parameters, returning the verdict and passing an explanation out through
 * message.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IFilterValidator
{
	bool Validate(EntityFilterParameters filter, out string message);
}
