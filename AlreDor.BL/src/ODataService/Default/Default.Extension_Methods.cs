/*
 * Builds OData function-call queries on account queries in two areas: cash accounts (Account2Cash)
 * and reconciliation accounts (Account2Rec). The results are balance rows, either per account
 * (BalanceResultDTO) or keyed by code (BalanceResultWithCodeDTO). Every method first rejects a
 * source whose IsComposable is false by throwing NotSupportedException. It then calls
 * CreateFunctionQuery with the namespace-qualified function name, false for composability, and
 * each string argument wrapped as a named URI parameter. No request is sent here; the returned
 * query runs only when it is enumerated or executed through its context. Several methods share one
 * function name and differ only by binding type or by the parameters they pass.
 */
namespace AlreDor.BL.ODataService.Default
{
	/// <summary>
	/// There are no comments for Namespace Extension Methods in the schema.
	/// </summary>
	public static class ExtensionMethods
	{
        /// <summary>
        /// There are no comments for CfBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> CfBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency)
		{
			// Only the source's own flag is checked. A source built as non-composable, such as a
			// query returned by a function created with isComposable false, stops here before any
			// URI is built.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Only displayCurrency is sent; with "EUR" the function segment appended to the source
			// path reads Default.CfBalance(displayCurrency='EUR'). Passing false marks the
			// returned query as non-composable.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.CfBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency));
		}
        /// <summary>
        /// There are no comments for CfBalanceByCompany in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfBalanceByCompany")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO> CfBalanceByCompany(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string companyIds, string displayCurrency, string from, string to, string by)
		{
			// The guard never looks at companyIds or at the date strings, so empty or null
			// arguments pass through to the service unchanged.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Five parameters go out in the order companyIds, displayCurrency, from, to, by.
			// companyIds is one string, not a list, so any format for several IDs must be built by
			// the caller. The rows come back as Cash BalanceResultWithCodeDTO.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.CfBalanceByCompany", false, new global::Microsoft.OData.Client.UriOperationParameter("companyIds", companyIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for CfBalanceByBank in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfBalanceByBank")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO> CfBalanceByBank(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string bankIds, string displayCurrency, string from, string to, string by)
		{
			// Same guard as in CfBalanceByCompany; only the source query is checked, never
			// bankIds.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Differs from CfBalanceByCompany only in the function name and in the first parameter
			// name, bankIds. Passing company IDs here would still compile, since both are strings,
			// and would send them as bankIds.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.CfBalanceByBank", false, new global::Microsoft.OData.Client.UriOperationParameter("bankIds", bankIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for BnkBalanceByCompany in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceByCompany")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO> BnkBalanceByCompany(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string companyIds, string displayCurrency, string from, string to, string by)
		{
			// The guard is repeated in each method because each extension can be called directly
			// on any Account2Cash query, and no shared helper performs the check.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// The parameters mirror CfBalanceByCompany exactly, so the two calls differ on the
			// wire only in the function segment, Default.BnkBalanceByCompany.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.BnkBalanceByCompany", false, new global::Microsoft.OData.Client.UriOperationParameter("companyIds", companyIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for BnkBalanceByBank in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceByBank")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO> BnkBalanceByBank(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string bankIds, string displayCurrency, string from, string to, string by)
		{
			// NotSupportedException is thrown at call time, before any query object exists, rather
			// than later when results are enumerated.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// from, to and by are sent as raw strings with no parsing here, so their format is
			// left entirely to the service.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.BnkBalanceByBank", false, new global::Microsoft.OData.Client.UriOperationParameter("bankIds", bankIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for CfBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> CfBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency, string from, string to, string by)
		{
			// This CfBalance overload shares its function name with the one-parameter CfBalance
			// above, and C# picks between them by argument count. For example, CfBalance("EUR")
			// binds the earlier method, while CfBalance("EUR", f, t, b) binds this one.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// With four parameters, the segment reads
			// Default.CfBalance(displayCurrency=...,from=...,to=...,by=...), which lets the
			// service tell it apart from the one-parameter form of the same name.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.CfBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Returns BalanceResultDTO, the per-account shape keyed by AccountId, unlike the
			// ByCompany and ByBank functions, which return rows carrying an Id and a Code.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency, string from, string to, string by)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Same parameter set as the four-argument CfBalance; only the function name,
			// Default.BnkBalance, differs.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for CfBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> CfBalance(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency, string from, string to, string by)
		{
			// This overload binds to a single Account2Cash (DataServiceQuerySingle) rather than to
			// a collection. Its IsComposable flag is checked the same way, so a single-entity
			// query constructed with isComposable false fails here.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// CreateFunctionQuery on a single-entity source still yields a DataServiceQuery of
			// BalanceResultDTO rows, so the caller enumerates a collection even when it starts
			// from one account.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.CfBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> source, string displayCurrency, string from, string to, string by)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Mirrors the four-argument collection-bound BnkBalance. Which of the two a call
			// reaches depends only on whether the receiver is a DataServiceQuery or a
			// DataServiceQuerySingle.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to), new global::Microsoft.OData.Client.UriOperationParameter("by", by));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency)
		{
			// From here on, the methods bind to Reconciliation Account2Rec queries and return
			// Reconciliation DTO types. These share class names with the Cash DTOs but live in
			// another namespace, so importing both namespaces at once makes the short names
			// ambiguous.
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// The call reaches this method instead of the Cash BnkBalance with the same single
			// parameter only because of the receiver type, Account2Rec versus Account2Cash.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Reconciliation balances take from and to but no by. Calling BnkBalance with four
			// strings on an Account2Rec query therefore does not compile.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for GLBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GLBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> GLBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Returns the same Reconciliation BalanceResultDTO type as BnkBalance, so code that
			// consumes one result can consume the other unchanged; only the segment
			// Default.GLBalance differs.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.GLBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency));
		}
        /// <summary>
        /// There are no comments for GLBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GLBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> GLBalance(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// GLBalance("EUR", f, t) sends displayCurrency, from and to. In an OData function
			// segment each value is identified by its parameter name, not its position, so
			// reordering the UriOperationParameter list would not change their meaning.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.GLBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for GLBalanceByBank in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GLBalanceByBank")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO> GLBalanceByBank(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string bankIds, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// bankIds comes first, and there is no by parameter, unlike in the Cash ByBank
			// functions. The rows come back as Reconciliation BalanceResultWithCodeDTO.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.GLBalanceByBank", false, new global::Microsoft.OData.Client.UriOperationParameter("bankIds", bankIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for GLBalanceByCompany in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GLBalanceByCompany")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO> GLBalanceByCompany(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string companyIds, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Same as GLBalanceByBank with companyIds in place of bankIds. The IDs value is passed
			// as a single string, with no splitting or checks on the client.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.GLBalanceByCompany", false, new global::Microsoft.OData.Client.UriOperationParameter("companyIds", companyIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for BnkBalanceByBank in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceByBank")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO> BnkBalanceByBank(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string bankIds, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Shares its name with the Cash BnkBalanceByBank but takes four strings instead of
			// five and binds to Account2Rec; the receiver type decides which of the two a call
			// reaches.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.BnkBalanceByBank", false, new global::Microsoft.OData.Client.UriOperationParameter("bankIds", bankIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for BnkBalanceByCompany in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceByCompany")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO> BnkBalanceByCompany(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string companyIds, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Sends companyIds, displayCurrency, from and to under Default.BnkBalanceByCompany,
			// the same parameter set that GLBalanceByCompany sends.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultWithCodeDTO>("Default.BnkBalanceByCompany", false, new global::Microsoft.OData.Client.UriOperationParameter("companyIds", companyIds), new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for BnkBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> BnkBalance(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// Bound to one Account2Rec; the returned query is still a collection of
			// BalanceResultDTO and, like every other result here, is marked non-composable.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.BnkBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
        /// <summary>
        /// There are no comments for GLBalance in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GLBalance")]
		public static global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO> GLBalance(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, string displayCurrency, string from, string to)
		{
			if( !source.IsComposable )
			{
				throw new global::System.NotSupportedException("The previous function is not composable.");
			}
			// As in the other methods, only the source flag is checked, so an unusual
			// displayCurrency or date string is not caught here and reaches the service exactly as
			// passed.
			return source.CreateFunctionQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO.BalanceResultDTO>("Default.GLBalance", false, new global::Microsoft.OData.Client.UriOperationParameter("displayCurrency", displayCurrency), new global::Microsoft.OData.Client.UriOperationParameter("from", from), new global::Microsoft.OData.Client.UriOperationParameter("to", to));
		}
	}
}
