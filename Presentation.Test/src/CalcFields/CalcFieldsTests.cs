/*
 * Tests that CalcFieldsConfigHelper.GetConfigByEntityType, given only an entity type, returns a
 * config of the expected concrete type whose columns cover the same property paths as that config
 * resolved directly from IocContainer. Each test method only picks the entity, id and config
 * types, and one of two generic helpers does the work. The grouped helper first lets the XEye
 * grouped config add its fields to the directly resolved list, and only then builds the expected
 * paths.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.VisualStudio.TestTools.UnitTesting.Logging;
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;

namespace Presentation.Test.CalcFields
{
    [TestClass]
    public class CalcFieldsTests
    {
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGetConfig()
        {
            TestGetConfigImpl<MiroLin.Tech.BL.BatchTasks.HeavyJob, long, MiroLin.Tech.BL.BatchTasks.HeavyJobFieldConfig>();
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGetConfigWithParamType()
        {
            TestGetConfigImpl<IncomingFile, long, FileFieldsConfig<IncomingFile>>();
        }

        /// <summary>
        /// The type check compares Type.Name only, so namespaces are ignored and generic configs
        /// compare by their arity-suffixed name, for example FileFieldsConfig`1.
        /// </summary>
        private static void TestGetConfigImpl<TEntity, TId, TRealConfigType>()
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
            where TRealConfigType : class, ICalcFieldsConfig<TEntity, TId, object>
        {
            var baseType = typeof(TEntity);
            var realConfigType = typeof(TRealConfigType);

            // The "as" cast yields null if the resolved object is not an ICalcFieldsConfig, and
            // the test then fails with a NullReferenceException when AllConfigs is read.
            var realConfig = IocContainer.Get(realConfigType) as ICalcFieldsConfig;
            var configByEntityType = CalcFieldsConfigHelper.GetConfigByEntityType(baseType);

            var expectedType = realConfigType.Name;
            var actualType = configByEntityType.GetType().Name;
        
            // Every Column is cast directly to EntityProjectionSettingParameter, so a column of
            // any other type throws InvalidCastException instead of failing the assertion.
            var expectedConfigProperties = realConfig.AllConfigs.Select(c => ((EntityProjectionSettingParameter)c.Column).PropertyPath).ToList();
            var actualConfigProperties = configByEntityType.AllConfigs.Select(c => ((EntityProjectionSettingParameter)c.Column).PropertyPath).ToList();
        
            Assert.AreEqual(expectedType, actualType);
            // AreEquivalent ignores order but not counts: a property path listed twice on one side
            // must also appear twice on the other.
            CollectionAssert.AreEquivalent(expectedConfigProperties, actualConfigProperties);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGetConfigWithGroupedConfigFields()
        {
            TestGetConfigWithGroupedFieldsImpl<Employee, int, EmployeeFileConfig>();
        }


        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGetDynamicConfigWithGroupedConfigFields()
        {
            TestGetConfigWithGroupedFieldsImpl<CounterParty, int, DynamicCalcFieldsConfig<CounterParty, int>>();
        }

        /// <summary>
        /// The IEntityWithXEye constraint is there because this helper resolves
        /// XEyeGroupedCalcFieldsConfig for the same entity and id types.
        /// </summary>
        private static void TestGetConfigWithGroupedFieldsImpl<TEntity, TId, TRealConfigType>()
            where TEntity : Entity<TId>, IEntityWithXEye where TId : IEquatable<TId>
            where TRealConfigType : BaseCalcFieldsConfig<TEntity, TId, object>
        {
            var baseType = typeof(TEntity);
            var realConfigType = typeof(TRealConfigType);

            var realConfig = IocContainer.Get(realConfigType) as ICalcFieldsConfig;
            var configByEntityType = CalcFieldsConfigHelper.GetConfigByEntityType(baseType);

            var expectedType = realConfigType.Name;
            var actualType = configByEntityType.GetType().Name;


            // The list is materialized so that the expected paths below are read from whatever
            // FillCalcFields leaves in it, rather than from the bare direct config.
            var allConfigs = realConfig.AllConfigs.ToList();

            var groupedConfig =
                IocContainer.Get(typeof(XEyeGroupedCalcFieldsConfig<TEntity, TId>)) as IGroupedCalcFieldsConfig;
            
            groupedConfig.FillCalcFields(allConfigs);
            var expectedConfigProperties = allConfigs.ConvertAll(c => ((EntityProjectionSettingParameter)c.Column).PropertyPath);

            var actualConfigProperties = configByEntityType.AllConfigs.Select(c => ((EntityProjectionSettingParameter)c.Column).PropertyPath).ToList();

            Assert.AreEqual(expectedType, actualType);
            CollectionAssert.AreEquivalent(expectedConfigProperties, actualConfigProperties);
        }
    }
}
