/*
 * Maps client proxy types to the qualified type names the OData service uses, and exposes queries
 * over a group of the service's entity sets, all on a DataServiceContext subclass.
 * ResolveNameFromType removes the "AlreDor.BL.ODataService." prefix from a type's namespace when
 * that namespace is on a fixed list, then appends the type's OriginalNameAttribute value or,
 * failing that, its CLR name. Each query property creates its DataServiceQuery through CreateQuery
 * on first read, keyed by an entity set name string, and returns that same instance afterwards.
 * The element types of all these queries sit in namespaces that have their own branch in
 * ResolveNameFromType.
 */
namespace AlreDor.BL.ODataService.Default
{
    public partial class Container : global::Microsoft.OData.Client.DataServiceContext
    {
        /// <summary>
        /// Takes a proxy type and returns a service-side qualified name as a string, a
        /// Type-to-string shape that matches the Func&lt;Type, string&gt; that
        /// DataServiceContext.ResolveName accepts. The work is one attribute lookup followed by a
        /// chain of exact namespace tests, and each test returns at once on a hit. The cost
        /// therefore grows with how far down the list the type's namespace sits, and a type that
        /// matches nothing pays for every comparison before it reaches the fallback at the end.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        protected string ResolveNameFromType(global::System.Type clientType)
        {
            // SingleOrDefault yields null when the lookup finds no attribute and throws
            // InvalidOperationException if it finds more than one, so each type must end up with
            // at most one OriginalNameAttribute. Some of the names tested below begin with
            // AlreDor.BL.ODataService.System and AlreDor.BL.ODataService.Microsoft. An unqualified
            // System or Microsoft written inside this namespace would resolve to such a proxy
            // namespace wherever one is declared, and the global:: prefix keeps every framework
            // reference pointing at the real System and Microsoft namespaces.
            global::Microsoft.OData.Client.OriginalNameAttribute originalNameAttribute = (global::Microsoft.OData.Client.OriginalNameAttribute)global::System.Linq.Enumerable.SingleOrDefault<object>(global::Microsoft.OData.Client.Utility.GetCustomAttributes(clientType, typeof(global::Microsoft.OData.Client.OriginalNameAttribute), true));
			
			// Namespace comparison is ordinal and exact, so a nested namespace never matches its
			// parent's branch. "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data" and
			// "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment" are separate branches, and the
			// order of the branches therefore does not affect the result. A type declared in the
			// global namespace has a null Namespace, and calling Equals on it would throw here
			// before any branch is tried.
			if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable", global::System.StringComparison.Ordinal))
            {
                // When the attribute is present, its OriginalName takes precedence over the CLR
                // name, so a C# class can be renamed without changing the string this method
                // returns for it.
                if ((originalNameAttribute != null))
                {
                    // Worked case: a type in
                    // AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
                    // whose OriginalName is "Row" comes back as
                    // "BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Row". The client prefix
                    // is dropped and the rest of the namespace is kept word for word.
                    return "BRADEREX.Reconciliation.BL.Data.CorrespondenceTable." + originalNameAttribute.OriginalName;
                }
                // Without the attribute, Name is used as it stands. Name holds no namespace, and
                // for a generic type it carries the arity suffix, such as "`1", which then ends up
                // in the returned string as well.
                return "BRADEREX.Reconciliation.BL.Data.CorrespondenceTable." + clientType.Name;
            }
            // Every branch has this same shape: an exact ordinal test on the full proxy namespace,
            // then a return built from the same namespace with "AlreDor.BL.ODataService." removed.
            // A new proxy namespace needs a branch like this one. Without one, its types fall
            // through to the fallback at the end, which keeps the client prefix in the result.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.BL.Validation.CustomValidation.IBAN." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.BL.Validation.CustomValidation.IBAN." + clientType.Name;
            }
            // Ordinal comparison is case-sensitive, so a namespace spelled
            // "...Portlets.reconciliation" would not match here and would drop through to the
            // fallback.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.Portlets.Reconciliation." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.Portlets.Reconciliation." + clientType.Name;
            }
            // The service namespace in each branch is a hard-coded literal rather than one
            // computed from Namespace, so the two strings in a branch have to be kept in step by
            // hand. Here the tested string minus its 24-character prefix
            // "AlreDor.BL.ODataService." equals the literal that is returned.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.EntityProjectionSettings." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.EntityProjectionSettings." + clientType.Name;
            }
            // This branch and the BRADEREX.Reconciliation.BL.Reporting branch further down are
            // independent. A type in the Filters namespace is answered here and never reaches the
            // shorter Reporting test.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Reconciliation.BL.Reporting.Filters." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Reconciliation.BL.Reporting.Filters." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.EntityApprovalProcess." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.EntityApprovalProcess." + clientType.Name;
            }
            // A type in CashFlowsGeneration with OriginalName "Flow" would come back as
            // "BRADEREX.Cash.BL.Data.CashFlowsGeneration.Flow". Without the attribute, its CLR
            // Name takes the place of "Flow".
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowsGeneration", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.CashFlowsGeneration." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.CashFlowsGeneration." + clientType.Name;
            }
            // Both Cash and Reconciliation have a CorrespondenceTable namespace. The full string,
            // middle part included, decides which result comes back, so two proxy types with the
            // same class name in those namespaces map to different service names.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.CorrespondenceTable." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.CorrespondenceTable." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Attachments.Setup", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Attachments.Setup." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Attachments.Setup." + clientType.Name;
            }
            // GeneralSetup and Cash each have an Intercompany namespace, and each is tested by its
            // own exact string. The shared last segment has no effect on which branch matches.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Intercompany", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.GeneralSetup.BL.Intercompany." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.GeneralSetup.BL.Intercompany." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.CopySchemeConfig." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.CopySchemeConfig." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Reconciliation.BL.OData.DTO." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Reconciliation.BL.OData.DTO." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Reconciliation.BL.Reporting." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Reconciliation.BL.Reporting." + clientType.Name;
            }
            // The RALRENEX names follow the same prefix-stripping rule as the others, for example
            // "AlreDor.BL.ODataService.RALRENEX.BL.Data.Transactions.Term" becomes
            // "RALRENEX.BL.Data.Transactions.Term".
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.RALRENEX.BL.Data.Transactions.Term", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "RALRENEX.BL.Data.Transactions.Term." + originalNameAttribute.OriginalName;
                }
                return "RALRENEX.BL.Data.Transactions.Term." + clientType.Name;
            }
            // Proxy types placed under AlreDor.BL.ODataService.System.Runtime.InteropServices come
            // back with a framework-style prefix. A proxy type "X" here with no attribute yields
            // "System.Runtime.InteropServices.X", even though the C# type itself is not in the
            // real System namespace.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.Runtime.InteropServices", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.Runtime.InteropServices." + originalNameAttribute.OriginalName;
                }
                return "System.Runtime.InteropServices." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Reporting.Filters." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Reporting.Filters." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Setup.Transaction." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Setup.Transaction." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.GeneralSetup.BL.OData.DTO." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.GeneralSetup.BL.OData.DTO." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.BalanceEngine." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.BalanceEngine." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.Transaction." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.Transaction." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.GeneralSetup.BL.BankArea." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.GeneralSetup.BL.BankArea." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.ExportImport." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.ExportImport." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Reconciliation.BL.Setup." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Reconciliation.BL.Setup." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Setup.Accounts." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Setup.Accounts." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Reconciliation.BL.Data." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Reconciliation.BL.Data." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.BatchTasks." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.BatchTasks." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Dashboards." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Dashboards." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.RALRENEX.BL.Setup.Transaction", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "RALRENEX.BL.Setup.Transaction." + originalNameAttribute.OriginalName;
                }
                return "RALRENEX.BL.Setup.Transaction." + clientType.Name;
            }
            // The returned string only uses "System.Collections.Generic" as text. It does not
            // refer to the framework's collection types, and nothing here checks that such a type
            // exists on the service.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.Collections.Generic", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.Collections.Generic." + originalNameAttribute.OriginalName;
                }
                return "System.Collections.Generic." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Setup.Payment." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Setup.Payment." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.RecEngine." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.RecEngine." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Reporting." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Reporting." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.Payment." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.Payment." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Intercompany." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Intercompany." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.BL.Serialization", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.BL.Serialization." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.BL.Serialization." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Security", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Security." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Security." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Settings." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Settings." + clientType.Name;
            }
            // A proxy type in the Expressions namespace whose OriginalName is "Node" yields
            // "System.Linq.Expressions.Node". The framework namespace of the same name plays no
            // part in the lookup.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.Linq.Expressions", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.Linq.Expressions." + originalNameAttribute.OriginalName;
                }
                return "System.Linq.Expressions." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.BL.SlidingDate", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.BL.SlidingDate." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.BL.SlidingDate." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.Reflection.Emit", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.Reflection.Emit." + originalNameAttribute.OriginalName;
                }
                return "System.Reflection.Emit." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.OData.DTO." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.OData.DTO." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Reporting." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Reporting." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.OData", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.OData." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.OData." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL.Users", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL.Users." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL.Users." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.ComponentModel", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.ComponentModel." + originalNameAttribute.OriginalName;
                }
                return "System.ComponentModel." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data.CPW." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data.CPW." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Filters." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Filters." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.GeneralSetup.BL." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.GeneralSetup.BL." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Setup." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Setup." + clientType.Name;
            }
            // Like the System branches, this one turns a proxy namespace under the client prefix
            // back into its plain form, here "Microsoft.JScript.".
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.Microsoft.JScript", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "Microsoft.JScript." + originalNameAttribute.OriginalName;
                }
                return "Microsoft.JScript." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System.Reflection", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System.Reflection." + originalNameAttribute.OriginalName;
                }
                return "System.Reflection." + clientType.Name;
            }
            // Cash.BL.Data is the parent of several namespaces tested earlier, such as Payment,
            // Transaction and CPW. This branch catches only types declared directly in it.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "BRADEREX.Cash.BL.Data." + originalNameAttribute.OriginalName;
                }
                return "BRADEREX.Cash.BL.Data." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.Tech.BL", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.Tech.BL." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.Tech.BL." + clientType.Name;
            }
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.MiroLin.BL", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "MiroLin.BL." + originalNameAttribute.OriginalName;
                }
                return "MiroLin.BL." + clientType.Name;
            }
            // Container itself is declared in AlreDor.BL.ODataService.Default, and types that
            // share that namespace map to the short "Default." prefix.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.Default", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "Default." + originalNameAttribute.OriginalName;
                }
                return "Default." + clientType.Name;
            }
            // This branch matches only types declared directly in
            // "AlreDor.BL.ODataService.System". Deeper System namespaces were already handled by
            // their own exact branches above.
            if (clientType.Namespace.Equals("AlreDor.BL.ODataService.System", global::System.StringComparison.Ordinal))
            {
                if ((originalNameAttribute != null))
                {
                    return "System." + originalNameAttribute.OriginalName;
                }
                return "System." + clientType.Name;
            }
            
            // Reached only when no branch matched. Here the namespace is kept whole, client prefix
            // included. A type in an unlisted AlreDor.BL.ODataService.Other namespace with
            // OriginalName "Y" yields "AlreDor.BL.ODataService.Other.Y", not "Other.Y".
            if ((originalNameAttribute != null))
            {
                return clientType.Namespace + "." + originalNameAttribute.OriginalName;
            }
            // FullName is the namespace plus the CLR name, so the fallback without an attribute
            // also keeps the client prefix. For a nested type, FullName joins the outer and inner
            // names with "+", and for a constructed generic type it includes assembly-qualified
            // type arguments, so such types get a result unlike every branch above.
            return clientType.FullName;
        }
        
        /// <summary>
        /// There are no comments for CashBsdReportSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashBsdReportSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport> CashBsdReportSet
        {
            // The getter builds the query on first read and caches it, so each later read returns
            // the very same DataServiceQuery object. Composing LINQ operators on it produces new
            // query objects and leaves the cached root unchanged.
            get
            {
                if ((this._CashBsdReportSet == null))
                {
                    // CreateQuery only builds a query rooted at the entity set named by the
                    // string, and no request is sent until the query is enumerated or executed.
                    // The string must match the service's entity set name, which the
                    // OriginalNameAttribute on the property repeats. The C# property name plays no
                    // part in the request.
                    this._CashBsdReportSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport>("CashBsdReportSet");
                }
                // Each enumeration of the returned query runs it against the service again.
                // Callers who need the rows more than once should keep the materialized results
                // rather than enumerate this property repeatedly.
                return this._CashBsdReportSet;
            }
        }
        
        /// <summary>
        /// There are no comments for BankAccountAnalysisRptFilterSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankAccountAnalysisRptFilterSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter> BankAccountAnalysisRptFilterSet
        {
            // The element type sits in BRADEREX.Cash.BL.Reporting.Filters, which has its own
            // branch in ResolveNameFromType, separate from the BRADEREX.Cash.BL.Reporting branch
            // that covers CashBsdReport above.
            get
            {
                // A null field is the only signal that the query has not been created yet. Within
                // these getters nothing sets it back to null, so the first query object is kept
                // for as long as this context holds it.
                if ((this._BankAccountAnalysisRptFilterSet == null))
                {
                    this._BankAccountAnalysisRptFilterSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter>("BankAccountAnalysisRptFilterSet");
                }
                return this._BankAccountAnalysisRptFilterSet;
            }
        }
        
        /// <summary>
        /// There are no comments for DiscrepancyAnalysisRptFilterSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DiscrepancyAnalysisRptFilterSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.DiscrepancyAnalysisRptFilter> DiscrepancyAnalysisRptFilterSet
        {
            get
            {
                // Same lazy pattern as the sets above. The element type shares the
                // Reporting.Filters namespace with BankAccountAnalysisRptFilter, so both resolve
                // through the same branch.
                if ((this._DiscrepancyAnalysisRptFilterSet == null))
                {
                    // Results that this query materializes go through this context, so the
                    // context's MergeOption and tracking settings apply to them as they do to
                    // every other set here.
                    this._DiscrepancyAnalysisRptFilterSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.DiscrepancyAnalysisRptFilter>("DiscrepancyAnalysisRptFilterSet");
                }
                return this._DiscrepancyAnalysisRptFilterSet;
            }
        }
        
        /// <summary>
        /// There are no comments for AutomaticBalancingFilterSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AutomaticBalancingFilterSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilter> AutomaticBalancingFilterSet
        {
            get
            {
                if ((this._AutomaticBalancingFilterSet == null))
                {
                    // The element type here comes from the "BRADEREX.Cash.BL.Filters" proxy namespace,
                    // which ResolveNameFromType maps to "BRADEREX.Cash.BL.Filters" for the service.
                    this._AutomaticBalancingFilterSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilter>("AutomaticBalancingFilterSet");
                }
                // Later reads skip the null check's body and return the cached query, so the set
                // name passed above is fixed for the life of this instance.
                return this._AutomaticBalancingFilterSet;
            }
        }
        
        /// <summary>
        /// There are no comments for CashBalanceChartStructureSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashBalanceChartStructureSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashBalanceChartStructure> CashBalanceChartStructureSet
        {
            get
            {
                if ((this._CashBalanceChartStructureSet == null))
                {
                    // This and the following setup sets all use element types from
                    // "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup". Its exact-match branch maps
                    // them to "BRADEREX.Cash.BL.Setup" and leaves the deeper Setup namespaces, such as
                    // Accounts, Payment and Transaction, to their own branches.
                    this._CashBalanceChartStructureSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashBalanceChartStructure>("CashBalanceChartStructureSet");
                }
                return this._CashBalanceChartStructureSet;
            }
        }
        
        /// <summary>
        /// There are no comments for StringToSearchRuleSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StringToSearchRuleSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.StringToSearchRule> StringToSearchRuleSet
        {
            get
            {
                // An element type whose OriginalName is "StringToSearchRule" would resolve to
                // "BRADEREX.Cash.BL.Setup.StringToSearchRule". With no attribute, the CLR name
                // gives the same text, since it matches the set's element name.
                if ((this._StringToSearchRuleSet == null))
                {
                    this._StringToSearchRuleSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.StringToSearchRule>("StringToSearchRuleSet");
                }
                return this._StringToSearchRuleSet;
            }
        }
        
        /// <summary>
        /// There are no comments for Account2CashSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account2CashSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> Account2CashSet
        {
            get
            {
                if ((this._Account2CashSet == null))
                {
                    // The digit in "Account2CashSet" is part of the literal and must match the
                    // service's entity set name exactly. CreateQuery uses the string as given.
                    this._Account2CashSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash>("Account2CashSet");
                }
                return this._Account2CashSet;
            }
        }
        
        /// <summary>
        /// There are no comments for BankContractTermSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankContractTermSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankContractTerm> BankContractTermSet
        {
            get
            {
                if ((this._BankContractTermSet == null))
                {
                    // The generic argument fixes the client type that rows of this set are
                    // materialized into, while the string picks the set on the service. The two
                    // are supplied independently here and must describe the same entity.
                    this._BankContractTermSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankContractTerm>("BankContractTermSet");
                }
                return this._BankContractTermSet;
            }
        }
        
        /// <summary>
        /// There are no comments for BreakdownRuleSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BreakdownRuleSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BreakdownRule> BreakdownRuleSet
        {
            get
            {
                if ((this._BreakdownRuleSet == null))
                {
                    // As with every property here, two reads return one shared query object.
                    // Options set on that object through its own members affect every caller who
                    // reads the property.
                    this._BreakdownRuleSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BreakdownRule>("BreakdownRuleSet");
                }
                return this._BreakdownRuleSet;
            }
        }
        
        /// <summary>
        /// There are no comments for BudgetCodeSubstitutionRuleSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCodeSubstitutionRuleSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BudgetCodeSubstitutionRule> BudgetCodeSubstitutionRuleSet
        {
            get
            {
                if ((this._BudgetCodeSubstitutionRuleSet == null))
                {
                    // The element type lives directly in BRADEREX.Cash.BL.Setup, so it resolves
                    // through the exact branch for that namespace and not through one of the
                    // deeper Setup branches.
                    this._BudgetCodeSubstitutionRuleSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BudgetCodeSubstitutionRule>("BudgetCodeSubstitutionRuleSet");
                }
                return this._BudgetCodeSubstitutionRuleSet;
            }
        }
        
        /// <summary>
        /// There are no comments for BankAccountsPoolSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankAccountsPoolSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool> BankAccountsPoolSet
        {
            get
            {
                if ((this._BankAccountsPoolSet == null))
                {
                    // Reading the property has no cost after the first call, because the only work
                    // is the null check and returning the cached field.
                    this._BankAccountsPoolSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool>("BankAccountsPoolSet");
                }
                return this._BankAccountsPoolSet;
            }
        }
        
        /// <summary>
        /// There are no comments for CashGridCodeSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridCodeSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridCode> CashGridCodeSet
        {
            get
            {
                if ((this._CashGridCodeSet == null))
                {
                    // The CashGrid sets that follow all use element types from the same Setup
                    // namespace and differ only in their set name string and generic argument.
                    this._CashGridCodeSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridCode>("CashGridCodeSet");
                }
                return this._CashGridCodeSet;
            }
        }
        
        /// <summary>
        /// There are no comments for CashGridFilterSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridFilterSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridFilter> CashGridFilterSet
        {
            get
            {
                if ((this._CashGridFilterSet == null))
                {
                    // A mistyped set name would not fail here, because CreateQuery does not
                    // contact the service. The error surfaces only when the query is first
                    // executed.
                    this._CashGridFilterSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridFilter>("CashGridFilterSet");
                }
                return this._CashGridFilterSet;
            }
        }
        
        /// <summary>
        /// There are no comments for CashGridStructureSet in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridStructureSet")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructure> CashGridStructureSet
        {
            get
            {
                if ((this._CashGridStructureSet == null))
                {
                    // Last of the cached set queries. It follows the same create-on-first-read
                    // rule, and its element type resolves through the BRADEREX.Cash.BL.Setup
                    // branch.
                    this._CashGridStructureSet = base.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructure>("CashGridStructureSet");
                }
                return this._CashGridStructureSet;
            }
        }
    }
}
