/*
 * Plugs the module into database initialization with no dependencies and no data: DependsOn is
 * empty, the three init methods do nothing, and prevMetaDataVersion is ignored.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Modularity;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class DBInitializerBatigest : IDBInitializer
    {
        public IEnumerable<Type> DependsOn
        {
            get
            {
                return Array.Empty<Type>();
            }
        }

        public void InitData(string prevMetaDataVersion)
        {
        }

        public void InitDataExample()
        {
        }

        public void InitDataUITest()
        {
        }
    }
}
