/*
 * Sets up an AutoMapper profile that may also be extended. When the entity type implements the
 * generic functional-extension interface, every registered profile extension for these type
 * arguments is fetched from the container, and each one gets to add to the maps after the base
 * setup. The lookup runs once, on the first read of IsWoExtentions, which Initialize triggers from
 * the base constructor.
 */
using System.Collections.Generic;
using MiroLin.Tools;

namespace MiroLin.BL.AutoMapper
{
	public class EntityProfileWithExtensions<TEntity, TId, TDestination> : ProfileBase<TEntity, TDestination> where TEntity : IEntity<TId>
	{
		private bool? _hasExtensions;
		/// <summary>
		/// True means no extension applies: either the entity lacks the interface, which leaves
		/// ExtensionList null, or the container returned none.
		/// </summary>
		protected bool IsWoExtentions => _hasExtensions ??= TrySetExtensionList();

		protected IList<IProfileExtension<TEntity, TId, TDestination, IEntityFunctionalExtension<TEntity, TId>>> ExtensionList { get; private set; }

		protected virtual bool TrySetExtensionList()
		{
			if (!typeof(TEntity).IsGenericInterfaceImplementation(typeof(IEntityFunctionalExtension<,>)))
			{
				return true;
			}
			
			ExtensionList = new List<IProfileExtension<TEntity, TId, TDestination, IEntityFunctionalExtension<TEntity, TId>>>();

			foreach (IProfileExtension<TEntity, TId, TDestination, IEntityFunctionalExtension<TEntity, TId>> ext in IocContainer.GetAll(typeof(IProfileExtension<TEntity, TId, TDestination, IEntityFunctionalExtension<TEntity, TId>>)))
			{
				ExtensionList.Add(ext);
			}

			return ExtensionList.Count == 0;
		}

		private Dictionary<string, object> _actionParameters;

		public Dictionary<string, object> ActionParameters => _actionParameters ??= new Dictionary<string, object>();

		protected override void Initialize()
		{
			if (IsWoExtentions)
			{
				base.Initialize();
				return;
			}

			base.Initialize();

			ExtensionList.ForEach(ext => ext.OnAfterInitialize(this));
		}
	}
}
