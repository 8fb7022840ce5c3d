using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.UDF
{
    public class UDFDefRights : CrudRights<UDFDef>
    {
        public override string NodeName => SR.UDFDef;
    }

    public class UDFDictionaryRights : CrudRights<UDFDictionary>
    {
        public override string NodeName => SR.UDFDictionary;
    }

    public class UDFTypeRights : CrudRights<UDFType>
    {
        public override string NodeName => SR.UDFType;
    }
}
