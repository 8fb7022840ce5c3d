/*
 * Abstract MSTest base for portlet data loader tests. Every test runs as the super user.
 * LoadResult builds the loader with the session helper and asks it for the first page of rows. It
 * passes the structure from GetStructure and only those grid builder dependency expressions whose
 * keys match that structure's column codes. CompareResultWithExpected then checks two DTOs
 * property by property through reflection, skipping names from IngnoredPropsInCompare and from an
 * optional per-call list.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using MiroLin.BL.Security;

namespace Presentation.Test.Portlets
{
    public abstract class BasePortletTest<TFilterEntity, TModel, TDto, TLoader, TGridBuilder, TEntityStructure>
        where TModel : class
        where TLoader : BasePortletDataLoader<TFilterEntity, TDto, TEntityStructure>
        where TGridBuilder : BaseCustomCellIndexModel<TModel, TDto>, new()
        where TEntityStructure : EntityUnboundStructureBase, new()
    {
        protected abstract TEntityStructure GetStructure();
        protected abstract TFilterEntity GetBaseFilter();

        [TestInitialize]
        public void MyTestInitialize()
        {
            // Runs before every test, so each test starts as the super user; SByApplied is then
            // set to false on the resolved security manager.
            InitTests.SetSuperCurrentUser();
            IocContainer.Get<ISecurityManager>().SByApplied = false;
        }

        protected Dictionary<string, Expression<Func<TDto, object>>[]> GetAllPossibleDependencies()
        {
            // A new grid builder is created on each call, so the map is whatever its own
            // initialisation fills in; keys are compared with column codes below.
            return new TGridBuilder().DependencyMap;
        }


        /// <summary>
        /// Override to exclude DTO property names from every comparison; the default excludes
        /// nothing.
        /// </summary>
        protected virtual IEnumerable<string> IngnoredPropsInCompare()
        {
            return Enumerable.Empty<string>();
        }

        private IReadOnlyCollection<Expression<Func<TDto, object>>> GetRequiredDepencency()
        {
            // Map entries whose key equals a column's PredefinedColCode are flattened into one
            // list, e.g. two columns mapping to two and one expressions give three; map keys with
            // no matching column are dropped.
            var structColCodes = GetStructure().Columns.Select(col => col.PredefinedColCode);
            return GetAllPossibleDependencies().Where(all => structColCodes.Contains(all.Key))
                .SelectMany(q => q.Value)
                .ToList();
        }

        protected IReadOnlyCollection<TDto> LoadResult(TFilterEntity filter, int loadCount = 10)
        {
            return LoadResult(filter, out var _, loadCount);
        }
        protected IReadOnlyCollection<TDto> LoadResult(TFilterEntity filter, out long countTotal, int loadCount = 10)
        {
            // TLoader needs a public constructor taking ISessionHelper or Activator throws at run
            // time; page 1 is always requested with pageSize loadCount, 10 by default.
            return ((TLoader)Activator.CreateInstance(typeof(TLoader), IocContainer.Get<ISessionHelper>()))
                .GetRows(filter,
                    structure: GetStructure(),
                    GetRequiredDepencency(),
                    pageIndex: 1, pageSize: loadCount, out countTotal);
        }

        protected void CompareResultWithExpected(TDto expected, TDto actual, IList<string> propsToIgnoreForFiler = null)
        {
            // A null list becomes empty so the Union below never gets null.
            propsToIgnoreForFiler = propsToIgnoreForFiler ?? new List<string>();
            var allProps = this.IngnoredPropsInCompare().Union(propsToIgnoreForFiler).ToList();

            var type = typeof(TDto);
            // GetProperties returns public properties only; Assert.AreEqual uses Equals, so
            // reference-type properties without value equality compare by reference, and the first
            // mismatch ends the test.
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (allProps.Contains(property.Name)) continue;

                var exp = property.GetValue(expected);
                var act = property.GetValue(actual);
                Assert.AreEqual(exp, act, $"Compare failed for {type}.{property.Name}. Expected: {exp}, Actual: {act}");
            }
        }
    }
}
