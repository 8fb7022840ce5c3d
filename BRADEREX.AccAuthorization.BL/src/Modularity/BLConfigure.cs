/*
 * Registers the "AA" table prefix for mapped types in this class's namespace, and turns on
 * auditing for that namespace.
 */
namespace BRADEREX.AccAuthorization.BL.Modularity
{
    using MiroLin.BL;
    using MiroLin.BL.Modularity;
    using AccAuthorization.BL;

    public class BLConfigure : IBLModuleConfigure
    {
        public const string MODULE_CODE = "AA";

        public BLConfigure()
        {

        }

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);
        }
    }
}
