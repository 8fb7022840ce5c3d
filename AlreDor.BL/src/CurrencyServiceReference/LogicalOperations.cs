namespace AlreDor.BL.CurrencyServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbInteraction.Filters" +
        "")]
    public enum LogicalOperations {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        And = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Or = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Not = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xor = 3,
    }
}
