/*
 * Registers module-wide mapping conventions: the "BG" table prefix and auditing switched on, both
 * keyed by the namespace of BLConfigure.
 */
using MiroLin.BL;
using MiroLin.BL.Modularity;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        public const string MODULE_CODE = "BG";

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);
        }
    }
}
