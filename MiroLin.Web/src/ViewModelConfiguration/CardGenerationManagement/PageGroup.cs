using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
	/// <summary>
	/// Группа вкладок.
	/// </summary>
	public class PageGroup
	{
		/// <summary>
		/// Global groups all share this exact key with no numeric suffix, so every global group has
		/// the same Id.
		/// </summary>
		public const string GLOBAL_PAGE_GROUP_PROPERTY = "GlobalPageGroup_";

		/// <summary>
		/// Local group Ids are this prefix plus a non-negative number; key lookups match on the
		/// prefix with ordinal comparison.
		/// </summary>
		public const string PAGE_GROUP_PROPERTY = "PageGroup_";

		/// <summary>
		/// Tab keys share this prefix; Page builds its Id from the same literal, so changing one
		/// without the other breaks key lookups.
		/// </summary>
		public const string PAGE_PROPERTY = "Page_";

		/// <summary>
		/// Support of a global ADV
		/// </summary>
		public bool IsGlobal { get; set; }

		/// <summary>
		/// Порядок/позиция отображения группы вкладок.
		/// </summary>
		public int Order { get; internal set; }

		/// <summary>
		/// Id группы вкладок.
		/// </summary>
		public string Id { get; internal set; }

		private IList<Page> _mPages;

		/// <summary>
		/// Вкладки ТП.
		/// </summary>
		public IList<Page> Pages
		{ 
			get
			{
				// Lazily creates the list on first read, so Pages never returns null, even after
				// being set to null internally.
				return _mPages = _mPages ?? new List<Page>();
			}
			internal set
			{
				_mPages = value;
			}
		}

		/// <summary>
		/// Конструктор класса <see cref="PageGroup" />
		/// </summary>
		public PageGroup()
			: this(0)
		{ }

		/// <summary>
		/// Конструктор класса <see cref="PageGroup" />
		/// </summary>
		/// <param name="order">Порядок отображения.</param>
		/// <param name="isGlobal">Is this page a global page</param>
		public PageGroup(int order, bool isGlobal = false)
		{
			IsGlobal = isGlobal;
            Order = order;

			// The suffix comes from a hash of a new Guid, so two groups can collide and equal Ids
			// are not ruled out. Math.Abs throws OverflowException if the hash is int.MinValue.
			Id = IsGlobal ?
				GLOBAL_PAGE_GROUP_PROPERTY :
                PAGE_GROUP_PROPERTY + Math.Abs(Guid.NewGuid().GetHashCode()).ToString();
		}

		/// <summary>
		/// Добавление вкладки.
		/// </summary>
		/// <param name="page">Вкладка ТП.</param>
		public void AddPage(Page page)
		{
			Pages.Add(page);
		}

		/// <summary>
		/// Get page by key.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		/// <param name="key">Ключ.</param>
		/// <returns>Page.</returns>
		public static Page GetPageByKey(ModelMetadata p, string key)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			var additionalValues = p.AdditionalValues;
		    // A blank key or a key that is not present gives null instead of a
		    // KeyNotFoundException.
		    if (string.IsNullOrWhiteSpace(key) || !additionalValues.ContainsKey(key))
		        return null;

            // A value stored under the key that is not a Page also gives null.
            return additionalValues[key] as Page;
		}

		/// <summary>
		/// Get local page.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		/// <returns>Page.</returns>
		public static Page GetLocalPage(ViewProperty p)
		{
		    if (p == null)
		        throw new ArgumentNullException("p");

		    var additionalValues = p.Metadata.AdditionalValues;
            var key = GetLocalPageKey(p);
            // The key helpers return an empty string, not null, when the property has no group.
            // That empty key is then looked up like any other key.
            if (key == null || !additionalValues.ContainsKey(key))
		        return null;

            return additionalValues[key] as Page;
        }

		/// <summary>
		/// Get local page.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		/// <returns>Page.</returns>
		public static Page GetLocalPage(ModelMetadata p)
		{
		    if (p == null)
		        throw new ArgumentNullException("p");

		    var additionalValues = p.AdditionalValues;
            var key = GetLocalPageKey(p);
            if (key == null || !additionalValues.ContainsKey(key))
		        return null;

            return additionalValues[key] as Page;
		}

		/// <summary>
		/// Get global page.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		/// <returns>Page.</returns>
		public static Page GetGlobalPage(ModelMetadata p)
		{
		    if (p == null)
		        throw new ArgumentNullException("p");

		    var additionalValues = p.AdditionalValues;
            var key = GetGlobalPageKey(p);
            if (key == null || !additionalValues.ContainsKey(key))
		        return null;

		    return additionalValues[key] as Page;
		}

		/// <summary>
		/// Get Global page name
		/// </summary>
		/// <param name="p">ModelMetadata object</param>
		/// <returns></returns>
		public static string GetGlobalPageName(ModelMetadata p)
		{
            var page = GetGlobalPage(p);

            if (page != null)
                return page.Name;
            return string.Empty;
		}

		/// <summary>
		/// It's a property contained a global page group key? 
		/// </summary>
		/// <param name="list"></param>
		/// <returns>true - it's a property contained a global page group key. false - not</returns>
		public static bool IsGlobalPageGroupExist(IEnumerable<ViewProperty> list)
		{
			// Stops at the first property whose metadata holds a global group key. Throws if any
			// item in the list is null.
			return GetGlobalPageGroupKey(list.Select(vp => vp.Metadata)) != null;
		}

		/// <summary>
		/// It's a property contained a global page group key? 
		/// </summary>
		/// <param name="list"></param>
		/// <returns>true - it's a property contained a global page group key. false - not</returns>
		public static bool IsGlobalPageGroupExist(IEnumerable<ModelMetadata> list)
		{
			return GetGlobalPageGroupKey(list) != null;
		}

		/// <summary>
		/// Get page group key.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		private static string GetPageGroupKeyBy(ViewProperty p, string propertyPrefix)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			// SingleOrDefault throws InvalidOperationException when a property carries two keys
			// with the same prefix. A property may therefore belong to only one group of each
			// kind.
			return p.Metadata.AdditionalValues.Keys
					.SingleOrDefault(k => k.StartsWith(propertyPrefix, StringComparison.Ordinal));
		}

		/// <summary>
		/// Get page group key.
		/// </summary>
		/// <param name="p">Свойство представления.</param>
		private static string GetPageGroupKeyBy(ModelMetadata p, string propertyPrefix)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			return p.AdditionalValues.Keys
					.SingleOrDefault(k => k.StartsWith(propertyPrefix, StringComparison.Ordinal));
		}

		private static string GetKey(ViewProperty p, string key)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			return p.Metadata.AdditionalValues.Keys
					.FirstOrDefault(k => k.StartsWith(key, StringComparison.Ordinal));
		}

		private static string GetKey(ModelMetadata p, string key)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			return p.AdditionalValues.Keys
					.FirstOrDefault(k => k.StartsWith(key, StringComparison.Ordinal));
		}

		private static IEnumerable<string> GetKeys(ModelMetadata p, string key)
		{
			if (p == null)
				throw new ArgumentNullException("p");

			return p.AdditionalValues.Keys
					.Where(k => k.StartsWith(key, StringComparison.Ordinal));
		}

		public static string GetGlobalPageGroupKey(ViewProperty p)
		{
			return GetPageGroupKeyBy(p, GLOBAL_PAGE_GROUP_PROPERTY);
		}

		public static bool IsInGlobalPageGroup(ModelMetadata p)
		{
			// A null key and a whitespace key are treated the same here, meaning the property is
			// not in a global group.
			return !string.IsNullOrWhiteSpace(GetPageGroupKeyBy(p, GLOBAL_PAGE_GROUP_PROPERTY));
		}

		private static string GetGlobalPageGroupKey(IEnumerable<ModelMetadata> list)
		{
			foreach (var metadata in list)
			{
				var globalPageGroupKey = GetGlobalPageGroupKey(metadata);
				if (globalPageGroupKey != null)
					return globalPageGroupKey;
			}

			return null;
		}

        public static string GetGlobalPageGroupKey(ModelMetadata p)
        {
            return GetPageGroupKeyBy(p, GLOBAL_PAGE_GROUP_PROPERTY);
        }

		public static string GetLocalPageGroupKey(ViewProperty p)
		{
			return GetPageGroupKeyBy(p, PAGE_GROUP_PROPERTY);
		}

        public static string GetLocalPageGroupKey(ModelMetadata p)
        {
            return GetPageGroupKeyBy(p, PAGE_GROUP_PROPERTY);
        }

		public static string GetGlobalPageKey(ViewProperty p)
		{
			// The tab key is returned only when the property is in a global group. Otherwise the
			// result is an empty string, not null.
			if (GetGlobalPageGroupKey(p) == null)
				return string.Empty;

			return GetKey(p, PAGE_PROPERTY);
		}

        public static string GetGlobalPageKey(ModelMetadata p)
        {
            if (GetGlobalPageGroupKey(p) == null)
                return string.Empty;
            
            return GetKey(p, PAGE_PROPERTY);
        }

        public static IEnumerable<string> GetGlobalPageKeys(ModelMetadata p)
        {
            // Returns null, not an empty sequence, when there is no global group. Callers must
            // check for null before enumerating.
            if (GetGlobalPageGroupKey(p) == null)
                return null;

            // The result is lazy: it reads the keys only when enumerated, so later changes to
            // AdditionalValues are seen.
            return GetKeys(p, PAGE_PROPERTY);
        }

		public static string GetLocalPageKey(ViewProperty p)
		{
			if (GetLocalPageGroupKey(p) == null)
				return string.Empty;

			// Global and local lookups use the same tab prefix. If a property holds both group
			// keys, both methods return the same first tab key.
			return GetKey(p, PAGE_PROPERTY);
		}

        public static string GetLocalPageKey(ModelMetadata p)
        {
            if (GetLocalPageGroupKey(p) == null)
                return string.Empty;

            return GetKey(p, PAGE_PROPERTY);
        }
	}
}
