/*
 * Describes LongIdGenerator to NHibernate's mapping-by-code API. The generator is referenced by
 * assembly-qualified name, takes no parameters, produces long ids and cannot serve as a collection
 * element id generator.
 */
using System;
using NHibernate.Mapping.ByCode;

namespace MiroLin.BL.NhibTune.IdGenerators
{
    public class LongIdGeneratorDef : IGeneratorDef
    {
        public string Class
        {
            get { return typeof(LongIdGenerator).AssemblyQualifiedName; }
        }
        public object Params
        {
            get { return null; }
        }
        public Type DefaultReturnType
        {
            get { return typeof(long); }
        }
        public bool SupportedAsCollectionElementId
        {
            get { return false; }
        }

    }
}
