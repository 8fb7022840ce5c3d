namespace AlreDor.BL.CashFlowServiceReference {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FlowType", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.Services.CashFl" +
        "owModel")]
    public enum FlowType : short {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Receipt = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CollectionDraft = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DTBARemitt = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExportReceipt = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disbursement = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImportExpenses = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdministrationFees = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CashPoolingReceipt = 21,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReceiptDecision = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BalancingExpenses = 51,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DisbursementDecision = 53,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adjustment = 85,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BankAccountCreationStatuses", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.W" +
        "cfServices")]
    public enum BankAccountCreationStatuses : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warning = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.D" +
        "bInteraction.Filters")]
    public enum ConditionalOperations : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEqual = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Greater = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterOrEqual = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Less = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessOrEqual = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        In = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotIn = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNull = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNotNull = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Between = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Like = 11,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtraOperation", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.W" +
        "cfServices")]
    public enum ExtraOperation : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Substr = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Len = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nvl = 2,
    }
}
