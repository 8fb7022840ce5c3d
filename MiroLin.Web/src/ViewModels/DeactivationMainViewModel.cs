using MiroLin.BL;
using System;

namespace MiroLin.Web.ViewModels
{
	/// <summary>
	/// Базовая модель представления для деактивации простой сущности
	/// </summary>
	/// <typeparam name="TEntity">Тип представляемой сущности</typeparam>
	/// <typeparam name="TId">Тип идентификатора сущности</typeparam>
	public abstract class DeactivationMainViewModel<TEntity, TId, TDeactivationBlModel> : Entity<TId>, IDeactivationMainViewModel<TEntity>, IDeactivationUdf, IDeactivationInit, IDeativationViewModel2DeactivationBlModel<TDeactivationBlModel, TEntity, TId>, IDeativationViewModel2DeactivationBlModel
		where TEntity : Entity<TId>, IEntityActivableModel
		where TId : IEquatable<TId>
		where TDeactivationBlModel : BaseDeativationModel<TEntity, TId>, new()
	{

		/// <summary>
		/// Признак того, что модель представления помечена по умолчанию
		/// </summary>
		public virtual bool Default { get; set; }

		/// <summary>
		/// Признак того, что модель представления имеет расширения
		/// </summary>
		public virtual bool WithExtenders { get; set; } = true;

		/// <summary>
		/// Признак того, что модель представления предлагает к использованию механизм валидации
		/// при создании экземпляра доменного объекта (сущности), воспроизводящего данную
		/// модель (по аналогии механизма работы механизма привязки модели в ASP.Net MVC)
		/// </summary>
		public virtual bool UseVMValidationOnModelBind { get; set; } = true;

		/// <summary>
		/// Ссылка на оригинал модели представления (если есть)
		/// </summary>
		public virtual IEntity Owner { get; set; }

		/// <summary>
		/// Преобразовать оригинал модели представления к представлению
		/// </summary>
		/// <param name="entity">Оригинал сущности</param>
		public virtual void Initialize(IEntity entity)
		{
			// Only Id, Active and CloseDate are copied; the cast below throws InvalidCastException
			// if entity is not activable.
			if (entity == null)
				throw new ArgumentNullException("entity");

			var e = (IEntityActivableModel)entity;

			// The unboxing cast requires entity.Id to be exactly TId.
			this.Id = (TId)entity.Id;
			this.Active = e.Active;
			this.CloseDate = e.CloseDate;
		}

		#region IDeativationViewModel2DeactivationBlModel

		/// <summary>
		/// Данный метод преобразует Deactivation ViewModel к Deactivation модели бл
		/// </summary>
		IEntityActivableModel IDeativationViewModel2DeactivationBlModel.Convert2BlModel()
		{
			// The non-generic interface gets the same object as the typed method, so overrides
			// apply to both.
			return Convert2BlModel();
		}

		/// <summary>
		/// Данный метод преобразует Deactivation ViewModel к Deactivation модели бл
		/// </summary>
		public virtual TDeactivationBlModel Convert2BlModel()
		{
			// Only identity and activation state go to the BL model; other view-model fields are
			// not carried over.
			var deactivationModel = new TDeactivationBlModel();
			deactivationModel.Id = this.Id;
			deactivationModel.Active = this.Active;
			deactivationModel.CloseDate = this.CloseDate;
			return deactivationModel;
		}

		#endregion

		#region IDeactivationInit

		/// <summary>
		/// Инициализация для деактивизации
		/// </summary>
		public virtual void InitForDeactivation()
		{
			// Editability rules key off IDeactivationInit, so this flag must be set before the
			// form is rendered.
			this.IsDeactivationContext = true;
		}

		/// <summary>
		/// Инициализация для активизации
		/// </summary>
		public virtual void InitForActivation()
		{
			this.IsDeactivationContext = false;
		}

		#endregion

		/// <summary>
		/// Процедура конвертации данных для отображения на странице
		/// </summary>
		public abstract void MapToModel();

		#region Реализация IEntityActivableModel

		/// <summary>
		/// Дата закрытия
		/// </summary>
		public virtual DateTime? CloseDate { get; set; }

		/// <summary>
		/// Признак активности записи
		/// </summary>
		public virtual bool Active { get; set; }

		#region IDeactivationUdf implementation

		/// <summary>
		/// Запускать ли каскад деактивации UDF-полей при деактивации
		/// </summary>
		public bool DeactivateUdf { get; set; }

		/// <summary>
		/// Дергается ли bl деактивации
		/// </summary>
		public bool IsDeactivationContext { get; private set; }

		#endregion

		#endregion
	}
}
