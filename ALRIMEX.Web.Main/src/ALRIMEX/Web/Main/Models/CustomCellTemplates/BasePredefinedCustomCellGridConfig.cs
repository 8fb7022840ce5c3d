/*
 * Base for predefined grid configurations. A derived class implements FillColumns by calling
 * AddColumn, which forwards each column to the shared grid builder. The column list is built
 * lazily on the first read of AllColumns and cached, so FillColumns runs once per instance and
 * later reads return the builder's collection. Helpers build ScriptInfo references bound to this
 * portlet and filter URLs for column links.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BasePredefinedCustomCellGridConfig<TModel, TDto>: IPredefinedCustomCellGridConfig<TModel, TDto> where TModel : class
    {
        /// <summary>
        /// Static, so one lock is shared by every config of the same closed generic type, while the
        /// cache it guards is per instance.
        /// </summary>
        private static readonly object _syncObj = new object();
        /// <summary>
        /// Volatile, so the unlocked read in AllColumns sees the collection once it has been
        /// assigned.
        /// </summary>
        private volatile IReadOnlyCollection<CustomCell<TModel, TDto>> _allColumns;

        protected abstract void FillColumns();

        public string EntityPathSuffix { get;  }

        protected IReadOnlyCollection<CustomCell<TModel, TDto>> AllColumns
        {
            get
            {
                if (_allColumns != null)
                {
                    return _allColumns;
                }

                // The second check inside the lock stops two threads that both saw null from
                // filling the builder twice.
                lock (_syncObj)
                {
                    if (_allColumns == null)
                    {
                        _allColumns = FillColumnsBase();
                    }
                }

                return _allColumns;
            }
        }

        protected BaseCustomCellIndexModel<TModel, TDto> GridBuilder { get; }

        public string PortletName { get; }

        protected BasePredefinedCustomCellGridConfig(string entityPathSuffix, BaseCustomCellIndexModel<TModel, TDto> gridBuilder, string portletName)
        {
            EntityPathSuffix = entityPathSuffix;
            GridBuilder = gridBuilder;
            PortletName = portletName;
        }

        public IReadOnlyCollection<CustomCell> GetColumns()
        {
            return AllColumns;
        }

        public IReadOnlyCollection<CustomCell<TModel, TDto>> GetColumnsTyped()
        {
            return AllColumns;
        }

        protected IReadOnlyCollection<CustomCell<TModel, TDto>> FillColumnsBase()
        {
            FillColumns();

            // Returns the builder's own collection, so the result is exactly what FillColumns
            // added.
            return GridBuilder.Columns;
        }

        protected void AddColumn(string code, Func<string> header, SimpleGridColumn<TModel, TDto> confColumn, IEnumerable<Expression<Func<TDto, object>>> additionalDeps = null)
        {
            GridBuilder.AddColumn(code, header, confColumn, additionalDeps);
        }

        protected ScriptInfo GetScript(string functionName, object metadata)
        {
            return new ScriptInfo(PortletName, functionName, metadata);
        }

        protected string GetFilterUrl(string root, string filterPropertyPath, string filterValue)
        {
            if (root == null) throw new ArgumentNullException("root");

            // Trailing slashes are trimmed first. For example, root "/a/" with path "Id" and value
            // "5" gives "/a?filterPropertyPath=Id&filterValue=5".
            return root.TrimEnd('/') + "?filterPropertyPath=" + filterPropertyPath + "&filterValue=" + filterValue;
        }

        
        protected string GetComplexFilterUrl(string root, params string[] filters)
        {
            if (root == null) throw new ArgumentNullException("root");

            // Each filter is a ready key=value pair. For example, root "/a" with "x=1" and "y=2"
            // gives "/a?x=1&y=2", and no filters gives "/a?".
            return root.TrimEnd('/') + "?" + String.Join("&", filters);
        }
    }
}
