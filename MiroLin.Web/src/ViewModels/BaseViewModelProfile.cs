using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.AutoMapper;
using System.Linq.Expressions;

namespace MiroLin.Web.ViewModels
{
	/// <summary>
	/// Профайл для модели представления,
	/// реализующий XXX => XXXViewModel
	/// </summary>
	/// <typeparam name="TEntity">Тип сущности</typeparam>
	/// <typeparam name="TViewModel">Тип модели представления</typeparam>
	public class BaseViewModelProfile<TEntity, TViewModel> : BaseViewModelProfile<TEntity, long, TViewModel>
		where TEntity : IEntity<long>
		where TViewModel : IViewModel
	{
	}

	/// <summary>
	/// Профайл для модели представления,
	/// реализующий XXX => XXXViewModel
	/// </summary>
	/// <typeparam name="TEntity">Тип сущности</typeparam>
	/// <typeparam name="TViewModel">Тип модели представления</typeparam>
	public class BaseViewModelProfile<TEntity, TId, TViewModel> : EntityProfileWithExtensions<TEntity, TId, TViewModel>
		where TEntity : IEntity<TId>
		where TViewModel : IViewModel
	{
		/// <summary>
		/// Configure the current profile
		/// </summary>
		protected override void Initialize()
		{
			// The base mapping must exist before members are ignored on it.
			base.Initialize();
			// Items are not serialized in ViewModel. Therefore, they must be ignored.
			this.MapEntitytoVM.ForMember(i => i.Owner, opt => opt.Ignore());
			// View-model-only flags have no entity counterpart, so AutoMapper configuration
			// validation would otherwise fail.
			this.MapEntitytoVM.ForMember(i => i.UseVMValidationOnModelBind, opt => opt.Ignore());
			this.MapEntitytoVM.ForMember(i => i.WithExtenders, opt => opt.Ignore());
			this.MapEntitytoVM.ForMember(i => i.Default, opt => opt.Ignore());

			// In the reverse direction these source members are excluded from validation rather
			// than ignored, as they are source-side.
			this.MapVMtoEntity.ForSourceMember(i => i.Owner, opt => opt.DoNotValidate());
			this.MapVMtoEntity.ForSourceMember(i => i.UseVMValidationOnModelBind, opt => opt.DoNotValidate());
			this.MapVMtoEntity.ForSourceMember(i => i.WithExtenders, opt => opt.DoNotValidate());
			this.MapVMtoEntity.ForSourceMember(i => i.Default, opt => opt.DoNotValidate());

		}

		/// <summary>
		/// Типизированный фасад для выражения преобразования модели из сущности в модель представления
		/// </summary>
		public IMappingExpression<TEntity, TViewModel> MapEntitytoVM
		{
			get
			{
				// Same expression as the base one, exposed under view-model-oriented names.
				return this.MapSourceToDest;
			}
		}

		/// <summary>
		/// Типизированный фасад для выражения преобразования модели из модели представления в сущность
		/// </summary>
		public IMappingExpression<TViewModel, TEntity> MapVMtoEntity
		{
			get
			{
				return this.MapDestToSource;
			}
		}

		/// <summary>
		/// Получение правильного значения для вложенных свойств, исходя из того, что родительское свойство (nullable) может быть null.
		/// <para>В таком случае мы возвращаем null вместо свойства (property)</para>
		/// <para>Это делается, чтоб не подгружать лишние объекты из BD в случае Entity, и для избежания дополнительных обращений к СЛ в случае обращения к СЛ</para>
		/// <para>Если nullable не null, а property - null, то pmetadataLoader.LoadBaseEntity все равно не будет запрашиваться,
		/// т.к. это запрашивается только в том случае, если ! pmetadataLoader.IsBaseEntityLoaded</para>
		/// </summary>
		/// <typeparam name="TNullable">Тип родительского свойства (entity или мета)</typeparam>
		/// <typeparam name="TValue">Тип вложенного в родительское свойства (enumx или enumx_md)</typeparam>
		/// <param name="nullable">Родительское свойство</param>
		/// <param name="property">Вложенное свойство</param>
		/// <returns></returns>
		protected TValue GetNullable<TNullable, TValue>(TNullable nullable, TValue property)
			where TNullable : class
			where TValue : class
		{
			// Example: a null parent returns null even when property is not null, so no nested
			// value leaks through.
			return nullable == null ? null : property;
		}
	}
}
