namespace AlreDor.BL.CountryServiceReference {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Defines the ad-hoc int enumeration ConditionalOperations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionalOperations", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.DbInteraction.Filte" +
        "rs")]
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
    
    /// <summary>
    /// Defines the ad-hoc int enumeration ExtraOperation.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtraOperation", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices" +
        "")]
    public enum ExtraOperation : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Substr = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Len = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nvl = 2,
    }
}
