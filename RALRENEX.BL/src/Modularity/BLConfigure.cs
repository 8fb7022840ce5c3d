/*
 * At module configuration, registers the code "DI" as the table prefix for this type's namespace,
 * and registers that same namespace for auditing with the flag true.
 */
using MiroLin.BL.Modularity;
using MiroLin.BL;

namespace RALRENEX.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        public const string MODULE_CODE = "DI";

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);
        }
    }
}
