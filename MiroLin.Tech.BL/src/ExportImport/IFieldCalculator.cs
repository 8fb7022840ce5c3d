/*
 * Named, captioned calculator that sets one field path on an entity with extenders.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IFieldCalculator
{
	string Name { get; }
	string Caption { get; }

	PropertyPathInfo Field { get; }

	void CalculateField(IEntityWithExtenders entity);
}
