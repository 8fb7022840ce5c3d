/*
 * During module configuration, passes the mapping convention the "GS" module code for the types in
 * this namespace and switches on their audit registration.
 */
using MiroLin.BL;
using MiroLin.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        public const string MODULE_CODE = "GS";

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);

            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);
        }
    }
}
