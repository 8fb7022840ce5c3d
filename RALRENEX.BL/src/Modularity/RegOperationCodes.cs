/*
 * Supplies the fixed operation code strings, all prefixed DI_, for the IRegOperationCodes
 * properties this module implements.
 */
using MiroLin.Tech.BL.RecEngine;

namespace RALRENEX.BL.Modularity
{
    public class RegOperationCodes : IRegOperationCodes
    {
        public string CodeMR => "DI_MR";
        public string CodeUR => "DI_UR";
        public string CodeAR => "DI_AR";
        public string CodeAPR => "DI_APR";
        public string CodeIM => "DI_IM";
        public string CodeUIM => "DI_UIM";
        public string CodeEXP => "DI_EXP";
    }
}
