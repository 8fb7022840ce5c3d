using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Modularity;

namespace Presentation.Test {
    public partial class DBInitializerTHTests : IDBInitializer {

        /// <summary>
        /// An empty sequence means this initializer has no dependencies, so it can run in any order
        /// relative to other initializers.
        /// </summary>
        public IEnumerable<Type> DependsOn {
            get { return Array.Empty<Type>(); }
        }
        public void InitData(string prevMetaDataVersion) {
            InitTemplatesForProd();
        }
        public void InitDataExample() {
            // Sample records are populated before the default templates are set up.
            PolpulateProblemDomainData();
            InitDefaultTemplates();
        }
    }
}
