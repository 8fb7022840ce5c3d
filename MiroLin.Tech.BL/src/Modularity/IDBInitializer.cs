using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>A module's data seeding; the initializers of DependsOn run first.</summary>
    public interface IDBInitializer
    {
        IEnumerable<Type> DependsOn { get; }
        void InitData(string prevMetaDataVersion);
        void InitDataExample();
        void InitDataUITest();
    }
}
