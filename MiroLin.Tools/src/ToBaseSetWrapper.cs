/*
 * Presents an ISet of a derived element type as an ISet of its base type without copying. Every
 * operation is forwarded to the wrapped set, so a change made through either one shows in both.
 * How an item that is not a TElement is treated depends on the operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tools
{
	public class ToBaseSetWrapper<TElement, TElementBaseType> : ISet<TElementBaseType>, IReadOnlyCollection<TElementBaseType> where TElement : class, TElementBaseType
	{
		private readonly ISet<TElement> _set;

		public ToBaseSetWrapper(ISet<TElement> set)
		{
			_set = set;
		}
		/// <summary>
		/// Returning the wrapped enumerator relies on IEnumerator covariance, which needs TElement
		/// to be a reference type. The class constraint also makes the as casts below possible.
		/// </summary>
		public IEnumerator<TElementBaseType> GetEnumerator()
		{
			return _set.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		public void Add(TElementBaseType item)
		{
			AddImpl(item);
		}
		bool ISet<TElementBaseType>.Add(TElementBaseType item)
		{
			return AddImpl(item);
		}
		private bool AddImpl(TElementBaseType item)
		{
			// Adding null or an item that is not a TElement throws ApplicationException, whereas
			// Remove and Contains simply answer false for such items.
			var casted = item as TElement;
			if (casted == null)
				throw new ApplicationException("Incompatible type of item");
			return _set.Add(casted);
		}
		public bool Remove(TElementBaseType item)
		{
			var casted = item as TElement;
			return casted != null && _set.Remove(casted);
		}
		public void Clear()
		{
			_set.Clear();
		}
		public bool Contains(TElementBaseType item)
		{
			var casted = item as TElement;
			return casted != null && _set.Contains(casted);
		}
		public void UnionWith(IEnumerable<TElementBaseType> other)
		{
			// Union and symmetric difference use Cast, so a foreign item in other throws
			// InvalidCastException. Intersection, difference, subset and overlap use OfType
			// instead, because a foreign item can never be in the wrapped set and so cannot change
			// their result.
			_set.UnionWith(other.Cast<TElement>());
		}
		public void IntersectWith(IEnumerable<TElementBaseType> other)
		{
			_set.IntersectWith(other.OfType<TElement>());
		}
		public void ExceptWith(IEnumerable<TElementBaseType> other)
		{
			_set.ExceptWith(other.OfType<TElement>());
		}
		public void SymmetricExceptWith(IEnumerable<TElementBaseType> other)
		{
			_set.SymmetricExceptWith(other.Cast<TElement>());
		}
		public bool IsSubsetOf(IEnumerable<TElementBaseType> other)
		{
			return _set.IsSubsetOf(other.OfType<TElement>());
		}
		public bool IsProperSubsetOf(IEnumerable<TElementBaseType> other)
		{
			// other is materialized once so that it can be enumerated twice. A foreign item in
			// other lies outside the set, so the set is then a proper subset exactly when it is a
			// subset of the TElement part.
			var casted = other as IReadOnlyCollection<TElementBaseType> ?? other.ToArray();
			return casted.All(x => x is TElement) ? _set.IsProperSubsetOf(casted.Cast<TElement>()) : _set.IsSubsetOf(casted.OfType<TElement>());
		}
		public bool IsSupersetOf(IEnumerable<TElementBaseType> other)
		{
			var casted = other as IReadOnlyCollection<TElementBaseType> ?? other.ToArray();
			// A foreign item in other cannot be in the set, so the superset and equality checks
			// answer false at once.
			return casted.All(x => x is TElement) && _set.IsSupersetOf(casted.Cast<TElement>());
		}
		public bool IsProperSupersetOf(IEnumerable<TElementBaseType> other)
		{
			var casted = other as IReadOnlyCollection<TElementBaseType> ?? other.ToArray();
			return casted.All(x => x is TElement) && _set.IsProperSupersetOf(casted.Cast<TElement>());
		}
		public bool Overlaps(IEnumerable<TElementBaseType> other)
		{
			return _set.Overlaps(other.OfType<TElement>());
		}
		public bool SetEquals(IEnumerable<TElementBaseType> other)
		{
			var casted = other as IReadOnlyCollection<TElementBaseType> ?? other.ToArray();
			return casted.All(x => x is TElement) && _set.SetEquals(casted.Cast<TElement>());
		}
		public void CopyTo(TElementBaseType[] array, int arrayIndex)
		{
			foreach (var item in _set)
				array[arrayIndex++] = item;
		}
		public int Count
		{
			get { return _set.Count; }
		}
		public bool IsReadOnly
		{
			get { return _set.IsReadOnly; }
		}
	}
}
