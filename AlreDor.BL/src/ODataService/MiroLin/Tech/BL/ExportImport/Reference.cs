/*
 * Declares enumerations that give client code strongly typed values for enum types exposed by an
 * OData service, spread over several namespaces. Each type and member carries an
 * OriginalNameAttribute, which the Microsoft.OData.Client library uses to map between the C# name
 * and the service-side name when it writes requests and reads responses. The attribute strings,
 * not the C# identifiers, must keep matching the service metadata. The explicit numbers and the
 * byte or int underlying types matter wherever these values are cast to or from numbers in the
 * program.
 */
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport {
    /// <summary>
    /// Members are numbered 0 to 2 on a byte. Both is a value of its own and not a bitwise
    /// combination of Export and Import, because 0 | 1 gives 1, which is Import.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StructureUsageType")]
    public enum StructureUsageType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Export")]
        Export = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Import")]
        Import = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Both")]
        Both = 2,
    }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine {
    /// <summary>
    /// Members are numbered 0 through 7 without gaps. A cast from any byte in that range yields a
    /// named member, while a larger byte yields a value with no member and no original name to
    /// send.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DateStep")]
    public enum DateStep : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Day")]
        Day = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Week")]
        Week = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("TenDays")]
        TenDays = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("TwoWeeks")]
        TwoWeeks = 3,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Month")]
        Month = 4,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Quarter")]
        Quarter = 5,
        [global::Microsoft.OData.Client.OriginalNameAttribute("SixMonths")]
        SixMonths = 6,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Year")]
        Year = 7,
    }
    /// <summary>
    /// Ascending 0 and Descending 1 match ListSortDirection further down, but this is a distinct
    /// type on a byte. Converting between the two needs an explicit cast through a number.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrderBy")]
    public enum OrderBy : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ascending")]
        Ascending = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Descending")]
        Descending = 1,
    }
    /// <summary>
    /// A field of this type that was never assigned reads as One, since One is 0.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnRuleGroupingType")]
    public enum RcnRuleGroupingType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("One")]
        One = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Group")]
        Group = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Exact")]
        Exact = 2,
    }
    /// <summary>
    /// Declared on int rather than byte like most of its neighbours. AllTime is 8, so 3 to 7 are
    /// unassigned: (RcnStatsPeriod)3 compiles and runs but matches no member and has no original
    /// name.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnStatsPeriod")]
    public enum RcnStatsPeriod : int {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Today")]
        Today = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("ThisWeek")]
        ThisWeek = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("ThisMonth")]
        ThisMonth = 2,
        /// <summary>
        /// Because of the gap, code that steps upward from Today by incrementing the number passes
        /// through unnamed values before it reaches AllTime.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("AllTime")]
        AllTime = 8,
    }
    /// <summary>
    /// Reconciliation is 0 here but 2 in RuleType below. The two types share a member name, not a
    /// number, so they cannot be compared or converted by numeric value.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnType")]
    public enum RcnType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciliation")]
        Reconciliation = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Cancellation")]
        Cancellation = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReconProposition")]
        ReconProposition = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("CancellProposition")]
        CancellProposition = 3,
    }
    /// <summary>
    /// Seven members are numbered 0 to 6 in declaration order. Compar and ComparCalculation are
    /// also the service-side names in the attributes, so those strings must stay spelled as they
    /// are.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RuleElementType")]
    public enum RuleElementType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Criteria")]
        Criteria = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Filter")]
        Filter = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Compar")]
        Compar = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("ComparCalculation")]
        ComparCalculation = 3,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Grouping")]
        Grouping = 4,
        [global::Microsoft.OData.Client.OriginalNameAttribute("GroupRecordCond")]
        GroupRecordCond = 5,
        [global::Microsoft.OData.Client.OriginalNameAttribute("SortingCriteria")]
        SortingCriteria = 6,
    }
    /// <summary>
    /// The default value of this type is Ent1Cancellation (0), not Reconciliation.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RuleType")]
    public enum RuleType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ent1Cancellation")]
        Ent1Cancellation = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ent2Cancellation")]
        Ent2Cancellation = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciliation")]
        Reconciliation = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Generation")]
        Generation = 3,
    }
    /// <summary>
    /// UseSetup is 2. An unassigned field reads as Explicit.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StatementRelation")]
    public enum StatementRelation : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Explicit")]
        Explicit = 0,
        /// <summary>
        /// The member and its OriginalNameAttribute carry the same spelling. Renaming the member
        /// alone leaves the wire name intact, but changing the attribute string stops it matching
        /// the service's member.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Paramaters")]
        Paramaters = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("UseSetup")]
        UseSetup = 2,
    }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting {
    /// <summary>
    /// Unlike most enums here, the underlying type is int. Members are 0 to 3, so an unassigned
    /// field reads as Pdf.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("OutputFormat")]
    public enum OutputFormat : int {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Pdf")]
        Pdf = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Word")]
        Word = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("RichText")]
        RichText = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Excel")]
        Excel = 3,
    }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Security {
    /// <summary>
    /// Four members numbered 0 to 3. An unassigned field reads as Access.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FunctionalRightCategory")]
    public enum FunctionalRightCategory : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Access")]
        Access = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccessException")]
        AccessException = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Modification")]
        Modification = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Operation")]
        Operation = 3,
    }
    /// <summary>
    /// An unassigned field of this type reads as IsAlwaysAllowed, because that member is 0.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FunctionalRightType")]
    public enum FunctionalRightType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsAlwaysAllowed")]
        IsAlwaysAllowed = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsAlwaysDenied")]
        IsAlwaysDenied = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsManageByUser")]
        IsManageByUser = 2,
    }
    /// <summary>
    /// Allow 1 and Deny 2 line up numerically with SecurityPermission, while 0 is named Ignore here
    /// and No there. A numeric cast between the two types therefore keeps Allow and Deny but
    /// renames the zero value.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SByNewlyCreatedType")]
    public enum SByNewlyCreatedType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ignore")]
        Ignore = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Allow")]
        Allow = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Deny")]
        Deny = 2,
    }
    /// <summary>
    /// DenyAll is 2, like Deny in the neighbouring types, but AllowAll sits at 1 and Configure adds
    /// a fourth value 3. Configure has no counterpart in SecurityPermission or SByNewlyCreatedType.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SByType")]
    public enum SByType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("No")]
        No = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("AllowAll")]
        AllowAll = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("DenyAll")]
        DenyAll = 2,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Configure")]
        Configure = 3,
    }
    /// <summary>
    /// Three members, 0 to 2. No is the default value.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SecurityPermission")]
    public enum SecurityPermission : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("No")]
        No = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Allow")]
        Allow = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Deny")]
        Deny = 2,
    }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Users {
    /// <summary>
    /// Personal is 0 and so is the default. Group shares its name, but not its type, with
    /// RcnRuleGroupingType.Group, which is 1.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("UserProfileType")]
    public enum UserProfileType : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Personal")]
        Personal = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Group")]
        Group = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Public")]
        Public = 2,
    }
}
namespace AlreDor.BL.ODataService.RALRENEX.BL.Setup.Transaction {
    /// <summary>
    /// Two members on a byte. An unassigned field reads as Financing.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DITransactionCategory")]
    public enum DITransactionCategory : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Financing")]
        Financing = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Investment")]
        Investment = 1,
    }
    /// <summary>
    /// Three members numbered 0 to 2. Nothing in this type ties a subcategory to a
    /// DITransactionCategory value.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DITransactionSubCategory")]
    public enum DITransactionSubCategory : byte {
        [global::Microsoft.OData.Client.OriginalNameAttribute("StraightLoan")]
        StraightLoan = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("TermDeposit")]
        TermDeposit = 1,
        [global::Microsoft.OData.Client.OriginalNameAttribute("TermBorrowing")]
        TermBorrowing = 2,
    }
}
namespace AlreDor.BL.ODataService.System.ComponentModel {
    /// <summary>
    /// The namespace path ends in System.ComponentModel, so inside AlreDor.BL.ODataService a name
    /// written as System.ComponentModel.ListSortDirection resolves to this type rather than the
    /// framework one. The global:: prefixes on every attribute keep those references pointing at
    /// the framework and library namespaces.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ListSortDirection")]
    public enum ListSortDirection : int {
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ascending")]
        Ascending = 0,
        [global::Microsoft.OData.Client.OriginalNameAttribute("Descending")]
        Descending = 1,
    }
}
