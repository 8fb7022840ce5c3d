/*
 * Supplies the code of a structure field that is not bound to an entity property.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IEntityUnboundStructureFieldConfig
{
	string GetCode();
}
