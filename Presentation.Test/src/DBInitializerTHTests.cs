/*
 * Seeds ticket templates for the database: InitData adds the default templates only when none
 * marked predefined exist, while InitDataExample adds problem-domain data first and then the
 * templates without that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Tickets;

namespace Presentation.Test {
    public partial class DBInitializerTHTests : IDBInitializer {

        /// <summary>
        /// An empty list means no other initializer has to run first.
        /// </summary>
        public IEnumerable<Type> DependsOn {
            get { return Array.Empty<Type>(); }
        }
        /// <summary>
        /// The previous metadata version is not used.
        /// </summary>
        public void InitData(string prevMetaDataVersion) {
            InitTemplatesForProd();
        }
        /// <summary>The predefined templates, stored once: each upgrade runs this again.</summary>
        private static void InitTemplatesForProd() {
            if (!IocContainer.Get<IRepository<TicketTemplate, long>>().Queryable.Any(t => t.IsPredefined))
                InitDefaultTemplates();
        }
        public void InitDataExample() {
            PolpulateProblemDomainData();
            InitDefaultTemplates();
        }
    }
}
