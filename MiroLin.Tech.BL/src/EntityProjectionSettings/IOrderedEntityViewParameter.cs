/*
 * Gives a view parameter a settable integer Order position.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IOrderedEntityViewParameter
{
	int Order { get; set; }
}
