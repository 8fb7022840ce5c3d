/*
 * Defines template data, conversion between templates and TEntity, and a repository that returns
 * the default template, either overall or for a user code.
 */
namespace MiroLin.BL.EntityTemplates
{
	public interface IEntityTemplateBase
	{
		string Code { get; set; }
		string Description { get; set; }	
		
		bool IsDefault { get; set; }
	}

	/// <summary>
	/// The generic interface does not extend IEntityTemplateBase, so it carries no Code,
	/// Description or IsDefault.
	/// </summary>
	public interface IEntityTemplateBase<TEntity, TId>
		where TEntity: class, IEntity<TId> 
		where TId: System.IEquatable<TId>
	{
		TEntity GetEntityFromTemplate(TEntity entity);

		IEntityTemplateBase<TEntity, TId> GetTemplateFromEntity(TEntity entity);
	}

	public interface IEntityTemplateRepositoryBase : IRepository
	{
		IEntityTemplateBase GetDefaultTemplate();

		IEntityTemplateBase GetDefaultTemplate(string userCode);
	}
}
