/*
 * Base AutoMapper profile whose constructor runs the virtual Initialize hook. Each map property
 * creates its direction's map on first access and returns that same expression afterward.
 */
using AutoMapper;

namespace MiroLin.BL.AutoMapper
{
	public class ProfileBase<TEntity, TDestination> : Profile
	{
		private IMappingExpression<TEntity, TDestination> _mapSourceToDest;

		private IMappingExpression<TDestination, TEntity> _mapDestToSource;

		public ProfileBase()
		{
			Init();
		}

		private void Init()
		{
			Initialize();
		}

		protected virtual void Initialize()
		{
		}

		public IMappingExpression<TEntity, TDestination> MapSourceToDest => _mapSourceToDest ??= CreateMap<TEntity, TDestination>();

		public IMappingExpression<TDestination, TEntity> MapDestToSource => _mapDestToSource ??= CreateMap<TDestination, TEntity>();
	}
}
