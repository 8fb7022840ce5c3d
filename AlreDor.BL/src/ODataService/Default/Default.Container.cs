namespace AlreDor.BL.ODataService.Default {
    public partial class Container : global::Microsoft.OData.Client.DataServiceContext {
        /// <summary>
        /// There are no comments for Btc2GlCorrespondenceSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public void AddToBtc2GlCorrespondenceSet(global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence btc2GlCorrespondence) {
            // AddObject only starts tracking the record as Added; nothing reaches the service
            // until SaveChanges runs. The set name must match the service's entity set exactly,
            // and adding an object this context already tracks throws.
            base.AddObject("Btc2GlCorrespondenceSet", btc2GlCorrespondence);
        }
        /// <summary>
        /// There are no comments for Btc2GlCorrespondenceIdentificRuleSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public void AddToBtc2GlCorrespondenceIdentificRuleSet(global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceIdentificRule btc2GlCorrespondenceIdentificRule) {
            // Rules queue separately from their correspondence, so a rule that refers to a new
            // correspondence needs that record added too before SaveChanges.
            base.AddObject("Btc2GlCorrespondenceIdentificRuleSet", btc2GlCorrespondenceIdentificRule);
        }
    }
}
