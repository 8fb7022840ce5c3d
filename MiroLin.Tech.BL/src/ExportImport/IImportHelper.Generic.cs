/*
 * Typed import helper whose hooks receive the entity with extenders as IEntityWithExtenders of
 * TEntity.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportHelper<TEntity> : IImportHelper where TEntity : class, IEntity
{
	bool BeforeUpdateEntityInDB(IEntityWithExtenders<TEntity> entity);

	void BeforeEntityImport(IEntityWithExtenders<TEntity> entity);
}
