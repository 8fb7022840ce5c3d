/*
 * Keeps grid models in the user's session, with one dictionary per entity type keyed by grid key,
 * so a grid's state can be saved and later restored by that key. Every write and read locks the
 * storage's SyncRoot, and every write first trims the dictionary. A read-only model is reduced to
 * an EntireGridModel through GetBaseValues before it is stored.
 */
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class FilterModelSessionStore<TEntity, TId> : IModelSessionStore<TEntity, TId> where TEntity : Entity<TId> where TId : System.IEquatable<TId>
	{
		private string _key;
		protected string Key
		{
			get
			{
				if (_key != null)
				{
					return _key;
				}

				var curType = typeof(TEntity);
				
				var fullTypeName = curType.FullName;
				_key = "TEMP_FILTER_KEY_" + fullTypeName;
                return _key;
			}
		}

		readonly IMvcSessionStorage _sessionStorage;

		public FilterModelSessionStore(IMvcSessionStorage sessionStorage)
		{
			_sessionStorage = sessionStorage;
		}

		private void CleanIfNecessary()
		{
			var dict = _sessionStorage.Get(Key) as Dictionary<string, EntireGridModel>;
			// Above 10 entries the oldest half is dropped. With 11 entries, cutCount is 5 and
			// cutTime is the fifth-oldest Created value. Only entries strictly newer than that
			// survive, leaving 6. Entries that share the exact cut time are dropped too.
			if (dict == null || dict.Count <= 10)
			{
				return;
			}

			int cutCount = dict.Count / 2;
			var cutTime = dict.OrderBy(t => t.Value.Created).ElementAt(cutCount - 1).Value.Created;
			dict = dict
						.Where(t => t.Value.Created > cutTime)
						.ToDictionary(i => i.Key, i => i.Value);
			_sessionStorage.Set(Key, dict);
		}

		private string Store(EntireGridModel m, string gridKey, bool throwException = true)
		{
			// With no key and throwException false, nothing is stored and the model's own
			// generated Key is returned.
			if (gridKey == null && !throwException)
			{
				return m.Key;
			}

			lock (_sessionStorage.SyncRoot)
			{
				CleanIfNecessary();

				var dict = _sessionStorage.Get(Key) as Dictionary<string, EntireGridModel> ?? new Dictionary<string, EntireGridModel>();
				if (gridKey == System.Guid.Empty.ToString())
				{
					gridKey = System.Guid.NewGuid().ToString();
				}

				// The model's Key is overwritten so that it matches the dictionary key it is
				// stored under.
				m.Key = gridKey;
				// With a null gridKey and throwException true, the dictionary indexer throws
				// ArgumentNullException.
				dict[gridKey] = m;

				_sessionStorage.Set(Key, dict);

				return gridKey;
			}
		}

		public string StoreModel(Models.ReadOnlyModel.BaseReadOnlyModel<TEntity, TId> model, string gridKey, bool throwException = true)
		{
			if (model == null)
			{
				throw new System.ArgumentNullException(nameof(model));
			}
			// Сохраняем все значения модели:
			var m = model.GetBaseValues();
			return Store(m, gridKey, throwException);
		}

		public void StoreModel(EntireGridModel model, string gridKey, bool throwException = true)
		{
			if (model == null)
			{
				throw new System.ArgumentNullException(nameof(model));
			}

			Store(model, gridKey, throwException);
		}

		public EntireGridModel GetModel(string gridKey)
		{
			if (gridKey == null)
			{
				return null;
			}

			lock (_sessionStorage.SyncRoot)
			{
				var dict = _sessionStorage.Get(Key) as Dictionary<string, EntireGridModel>;
				return dict != null && dict.ContainsKey(gridKey) ? dict[gridKey] : null;
			}
		}
	}
}
