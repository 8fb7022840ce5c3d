/*
 * Supplies this module's fixed operation codes for the RecEngine interface, each formed from the
 * "BG_" prefix plus a suffix. WindsorIocInstaller registers one shared instance under the name
 * "BG_IRegOperationCodes".
 */
using MiroLin.Tech.BL.RecEngine;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class RegOperationCodes : IRegOperationCodes
    {
        public string CodeMR
        {
            get
            {
                // The prefix matches BLConfigure.MODULE_CODE but is written out as a literal
                // rather than built from that constant.
                return "BG_MR";
            }
        }

        public string CodeUR
        {
            get
            {
                return "BG_UR";
            }
        }

        public string CodeAR
        {
            get
            {
                return "BG_AR";
            }
        }

        public string CodeAPR
        {
            get
            {
                return "BG_APR";
            }
        }

        public string CodeIM
        {
            get
            {
                return "BG_IM";
            }
        }

        public string CodeUIM
        {
            get
            {
                return "BG_UIM";
            }
        }

        public string CodeEXP
        {
            get
            {
                return "BG_EXP";
            }
        }
    }
}
