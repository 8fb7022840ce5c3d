using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.UDF
{
    public class UDFDefRights : CrudRights<UDFDef>
    {
        public override string NodeName => SR.UDFDef;
    }

    [MiroLin.Tools.ClassId("34C1D637-8584-4806-BA3F-02CECD797E11")]
    public class UDFDictionaryRights : CrudRights<UDFDictionary>
    {
        public override string NodeName => SR.UDFDictionary;
    }

    public class UDFTypeRights : CrudRights<UDFType>
    {
        public override string NodeName => SR.UDFType;
    }
}
