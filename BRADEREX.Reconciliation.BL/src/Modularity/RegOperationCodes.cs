using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class RegOperationCodes : IRegOperationCodes
    {
        #region Implementation of IRegOperationCodes

        /// <summary>
        /// Each code carries the "RC_" prefix of this module.
        /// </summary>
        public string CodeMR => "RC_MR";  // Mathcher Rule  type of operation
        public string CodeUR => "RC_UR";  // Unclear rule  type of operation
        public string CodeAR => "RC_AR";  // Advanced Matcher Rule  type of operation
        public string CodeAPR => "RC_APR";  // Approve entries type of operation
        public string CodeIM => "RC_IM"; // Iimport balance impact type of operation
        public string CodeUIM => "RC_UIM"; // UndoImport balance impact type of operation
        public string CodeEXP => "RC_EXP"; // Export 

        #endregion
    }
}
