/*
 * Three rights classes, for user-defined field definitions, dictionary values and field types,
 * each derive from CrudRights for their entity, carry their own ClassId and name their node by an
 * SR resource string.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.UDF
{
    [MiroLin.Tools.ClassId("849CDE62-40EB-465C-B124-FAE44C09D64D")]
    public class UDFDefRights : CrudRights<UDFDef>
    {
        public override string NodeName => SR.UDFDef;
    }

    [MiroLin.Tools.ClassId("34C1D637-8584-4806-BA3F-02CECD797E11")]
    public class UDFDictionaryRights : CrudRights<UDFDictionary>
    {
        public override string NodeName => SR.UDFDictionary;
    }

    [MiroLin.Tools.ClassId("2AD59C72-C930-40F8-BE3A-8ABE550C8FCF")]
    public class UDFTypeRights : CrudRights<UDFType>
    {
        public override string NodeName => SR.UDFType;
    }
}
