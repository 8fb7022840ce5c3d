using MiroLin.BL;
using System;

namespace MiroLin.Web.ViewModels
{
	/// <summary>
	/// Базовая модель представления для Расширения из деактивации простой сущности
	/// </summary>
	/// <typeparam name="TEntity">Тип представляемой сущности</typeparam>
	/// <typeparam name="TId">Тип идентификатора сущности</typeparam>
	public abstract class DeactivationExtenderViewModel<TVM2Extend, TEntity, TId, TDeactivationBlModel> : Entity<TId>, IDeactivationExtenderViewModel<TVM2Extend, TEntity>, IEntityExtender, IDeactivationInit, IDeativationViewModel2DeactivationBlModel<TDeactivationBlModel, TEntity, TId>, IDeativationViewModel2DeactivationBlModel
		where TVM2Extend : IEntity, IEntityActivableModel
		where TEntity : Entity<TId>, IEntityExtender, IEntityActivableModel
		where TId : IEquatable<TId>
		where TDeactivationBlModel : BaseDeativationModel<TEntity, TId>, new()
	{
		/// <summary>
		/// Признак того, что модель представления помечена по умолчанию
		/// </summary>
		public bool Default { get; set; }

		/// <summary>
		/// Признак того, что модель представления имеет расширения
		/// </summary>
		public bool WithExtenders { get; set; }

		/// <summary>
		/// Признак того, что модель представления предлагает к использованию механизм валидации
		/// при создании экземпляра доменного объекта (сущности), воспроизводящего данную
		/// модель (по аналогии механизма работы механизма привязки модели в ASP.Net MVC)
		/// </summary>
		public bool UseVMValidationOnModelBind { get; set; } = true;

		/// <summary>
		/// Ссылка на оригинал модели представления (расширения)
		/// </summary>
		public IEntity Owner { get; set; }

		/// <summary>
		/// Ключ сущности владельца, как расширения этой сущности
		/// </summary>
		public string MasterCode
		{
			// Null when no owner is set or the owner has no code.
			get { return ((this.Owner as IEntityWithCode)?.Code); }
		}

		/// <summary>
		/// Сущность-владелец расширения
		/// </summary>
		public TVM2Extend Master { get; set; }

		IEntity IEntityExtender.Master
		{
			// The interface's Master reads and writes Owner, not the typed Master property.
			get { return this.Owner; }
			set { this.Owner = value; }
		}

		/// <summary>
		/// Преобразовать оригинал модели представления к представлению
		/// </summary>
		/// <param name="entity">Оригинал сущности</param>
		public virtual void Initialize(IEntity entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			// Throws InvalidCastException if entity is not activable.
			var e = (IEntityActivableModel)entity;

			// The unboxing cast requires entity.Id to be exactly TId.
			this.Id = (TId)entity.Id;
			this.Active = e.Active;
			this.CloseDate = e.CloseDate;
		}

		#region IDeactivationInit

		/// <summary>
		/// Инициализация для деактивизации
		/// </summary>
		public virtual void InitForDeactivation()
		{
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

		#region IDeativationUDFViewModel2DeactivationBlModel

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
			deactivationModel.CloseDate = this.CloseDate;
			deactivationModel.Active = this.Active;
			return deactivationModel;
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

		/// <summary>
		/// Дергается ли bl деактивации
		/// </summary>
		public bool IsDeactivationContext { get; private set; }

		#endregion
	}
}
