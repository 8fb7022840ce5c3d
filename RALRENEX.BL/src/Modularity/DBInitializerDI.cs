using MiroLin.Tech.BL.Modularity;
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace RALRENEX.BL.Modularity
{
    /// <summary>
    /// Initializes module data; it depends on DBInitializerGS, so general setup data exists before
    /// this runs.
    /// </summary>
    public class DBInitializerDI : IDBInitializer
    {
        /// <summary>
        /// Specifies which other module-initializer classes this one depends on.
        /// This property's value can have an effect on the initialization order.
        /// </summary>
        public IEnumerable<Type> DependsOn => new[] { typeof(DBInitializerGS) };

        #region Module initialization methods

        /// <summary>
        /// Initializes the basic module's needed data.
        /// Note that this method will be invoked once ONLY when the system starts for the very first time.
        /// In addition, it will be executed whenever any module's minor version changes.
        /// </summary>
        /// <param name="prevMetaDataVersion">Previous module's meta data version before update.
        /// This argument should be used to implement partial base data initialization.
        /// In most cases leaving an empty implementation is recommended.</param>
        public void InitData(string prevMetaDataVersion)
        {
            // Currently a no-op, so running it again on a minor version change has no effect.
            PopulateTRivialRecData();
        }

        /// <summary>
        /// Left empty, so first start and version updates add no base data for this module.
        /// </summary>
        private static void PopulateTRivialRecData()
        {
        }

        /// <summary>
        /// This method initializes the demo data.
        /// It will be called automatically after the base data initialization method.
        /// </summary>
        public void InitDataExample()
        {

        }

        #endregion

        #region UI Test

        /// <summary>
        /// This method initializes the test UI data.
        /// It will be called automatically after the base data initialization method.
        /// </summary>
        public void InitDataUITest()
        {
        }

        #endregion
    }
}
