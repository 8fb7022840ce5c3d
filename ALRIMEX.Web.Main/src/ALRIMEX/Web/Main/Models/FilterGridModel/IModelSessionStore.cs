/*
 * Declares storing grid models under a grid key, with two StoreModel overloads, and reading one
 * back by that key.
 */
using System;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public interface IModelSessionStore<TEntity, TId>
		where TEntity: IEntity<TId>
		where TId : IEquatable<TId>
	{
		/// <summary>
		/// Only this overload returns a string; throwException defaults to true in both.
		/// </summary>
		String StoreModel(BaseReadOnlyModel<TEntity, TId> model, String gridKey, bool throwException = true);
		void StoreModel(EntireGridModel model, String gridKey, bool throwException = true);
		/// <summary> Get&amp;Remove model from session </summary>
		EntireGridModel GetModel(String gridKey);
	}
}
