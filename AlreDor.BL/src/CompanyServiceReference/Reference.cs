namespace AlreDor.BL.CompanyServiceReference {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Defines the ad-hoc int enumeration LogicalOperations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.DbInteraction.Filte" +
        "rs")]
    public enum LogicalOperations : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        And = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Or = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Not = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xor = 3,
    }
    
    /// <summary>
    /// Defines the ad-hoc short enumeration VatCalculationPriority.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VatCalculationPriority", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Setup.Services.VATManagement" +
        "")]
    public enum VatCalculationPriority : short {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COMPANY = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUDGET_CODE = 1,
    }
    
    /// <summary>
    /// Defines the ad-hoc short enumeration VatDirection.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VatDirection", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Setup.Services.VATManagement" +
        "")]
    public enum VatDirection : short {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLLECTION = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEBIT = 1,
    }
}
