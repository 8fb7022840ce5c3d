namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters {
	/// <summary>
	/// There are no comments for AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter in the schema.
	/// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("BankAccountAnalysisRptFilterSingle")]
	public class BankAccountAnalysisRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter> {
		/// <summary>
		/// Each navigation field below starts null and is built on first read by its property; once
		/// built, the same query object is handed back on every later read, so any options composed
		/// onto it stay attached for later callers.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> _Banks;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> _Companies;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> _Currencies;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _AccForTerms;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _RptCcy;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _RefCcy;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.QuotationPlaceSingle _QuotationPlace;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> _Accounts;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle _Profile;
		
		/// <summary>
		/// Initialize a new, DataServiceQuerySingle`1 object.
		/// </summary>
		public BankAccountAnalysisRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
				base(context, path) {
		}
		
		/// <summary>
		/// Initialize a new, DataServiceQuerySingle`1 object.
		/// </summary>
		public BankAccountAnalysisRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable) {
		}
		
		/// <summary>
		/// Initialize a new, DataServiceQuerySingle`1 object.
		/// </summary>
		public BankAccountAnalysisRptFilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter> query) : 
				base(query) {
		}

		/// <summary>
		/// There are no comments for Banks in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Banks")]
		public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> Banks {
			get {
				// Navigation can only be appended to a composable query. When the query this
				// object wraps cannot be composed further, reading any navigation property throws
				// NotSupportedException before any query object is built or cached.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				// The composability check runs before this cache test, so a query built while the
				// wrapper was composable is never returned once IsComposable reads false; the
				// property throws instead.
				if ((this._Banks == null)) {
					// The segment string passed to GetPath must match the server's navigation
					// property name exactly, the same name given in OriginalNameAttribute above.
					// Renaming this C# property alone leaves the request path unchanged.
					this._Banks = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank>(GetPath("Banks"));
				}
				// Repeated reads return this one cached instance rather than a new query each
				// time.
				return this._Banks;
			}
		}
		
		/// <summary>
		/// There are no comments for Companies in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Companies")]
		public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> Companies {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Companies == null)) {
					// A collection navigation yields a DataServiceQuery built by the context, so
					// the result can be enumerated or filtered further before it is sent.
					this._Companies = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company>(GetPath("Companies"));
				}
				return this._Companies;
			}
		}

		/// <summary>
		/// There are no comments for Currencies in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Currencies")]
		public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> Currencies {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Currencies == null)) {
					// The "Currencies" segment must match the server's navigation name exactly, as
					// given in OriginalNameAttribute.
					this._Currencies = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency>(GetPath("Currencies"));
				}
				return this._Currencies;
			}
		}
		
		/// <summary>
		/// There are no comments for AccForTerms in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccForTerms")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle AccForTerms {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._AccForTerms == null)) {
					// A single-valued navigation is wrapped in its own Single type rather than a
					// DataServiceQuery, so the caller can keep navigating from the related
					// account.
					this._AccForTerms = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, GetPath("AccForTerms"));
				}
				return this._AccForTerms;
			}
		}
		
		/// <summary>
		/// There are no comments for RptCcy in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("RptCcy")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle RptCcy {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._RptCcy == null)) {
					// RptCcy and RefCcy both lead to a currency but use different path segments,
					// so each keeps its own cached wrapper and the two are never shared.
					this._RptCcy = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, GetPath("RptCcy"));
				}
				return this._RptCcy;
			}
		}
		
		/// <summary>
		/// There are no comments for RefCcy in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("RefCcy")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle RefCcy {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._RefCcy == null)) {
					this._RefCcy = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, GetPath("RefCcy"));
				}
				return this._RefCcy;
			}
		}

		/// <summary>
		/// There are no comments for QuotationPlace in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("QuotationPlace")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.QuotationPlaceSingle QuotationPlace {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._QuotationPlace == null)) {
					this._QuotationPlace = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.QuotationPlaceSingle(this.Context, GetPath("QuotationPlace"));
				}
				return this._QuotationPlace;
			}
		}
		
		/// <summary>
		/// There are no comments for Accounts in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
		public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> Accounts {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Accounts == null)) {
					// Accounts is a collection of the same entity type that AccForTerms reaches as
					// a single value; the two use separate path segments and separate cached
					// queries.
					this._Accounts = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash>(GetPath("Accounts"));
				}
				return this._Accounts;
			}
		}
		
		/// <summary>
		/// There are no comments for Profile in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
		public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle Profile {
			get {
				// Same composability rule as Banks: reading this property fails with
				// NotSupportedException when the wrapped query cannot be composed further.
				if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Profile == null)) {
					// The "Profile" segment must match the server's navigation name exactly, as
					// given in OriginalNameAttribute.
					this._Profile = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(this.Context, GetPath("Profile"));
				}
				return this._Profile;
			}
		}
	}
	
	/// <summary>
	/// There are no comments for AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("BankAccountAnalysisRptFilter")]
	public class BankAccountAnalysisRptFilter : global::Microsoft.OData.Client.BaseEntityType {
		/// <summary>
		/// Entity state for one saved filter. Id is the key, so the client context tracks two
		/// instances with the same Id as the same entity.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SelectBy _SelectBy;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.GroupingType _GroupingType;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.TransactionType _TransactionType;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.RateDateOptions _RateDateOption;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider _PeriodProvider;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.FormatType _FormatType;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SubPeriod _SubPeriod;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider _ReworkingProvider;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private bool _ActivateReworking;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private bool _ActivateAnticipation;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private bool _IncludeCommissionsToReworking;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _FromDateFormula;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _ToDateFormula;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat _OutputFormat;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType _DefaultView;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _LayoutId;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _Code;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private bool _IsDefault;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _EntityPath;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _EntityPathSuffix;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _EntityName;
		
		/// <summary>
		/// Ver is stored and sent as a plain value; nothing in this class changes or compares it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private int _Ver;
		
		/// <summary>
		/// Id is the entity key named in KeyAttribute; changing it on a tracked instance makes it
		/// point at a different server entity.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _Id;
		
		/// <summary>
		/// The single-valued navigation fields below stay null until a caller assigns them or the
		/// related entity is loaded; no creation path shown sets them.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _AccForTerms;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _RptCcy;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _RefCcy;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.QuotationPlace _QuotationPlace;
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
		
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="selectBy">Initial value of SelectBy.</param>
		/// <param name="groupingType">Initial value of GroupingType.</param>
		/// <param name="transactionType">Initial value of TransactionType.</param>
		/// <param name="rateDateOption">Initial value of RateDateOption.</param>
		/// <param name="periodProvider">Initial value of PeriodProvider.</param>
		/// <param name="formatType">Initial value of FormatType.</param>
		/// <param name="subPeriod">Initial value of SubPeriod.</param>
		/// <param name="reworkingProvider">Initial value of ReworkingProvider.</param>
		/// <param name="activateReworking">Initial value of ActivateReworking.</param>
		/// <param name="activateAnticipation">Initial value of ActivateAnticipation.</param>
		/// <param name="includeCommissionsToReworking">Initial value of IncludeCommissionsToReworking.</param>
		/// <param name="outputFormat">Initial value of OutputFormat.</param>
		/// <param name="defaultView">Initial value of DefaultView.</param>
		/// <param name="layoutId">Initial value of LayoutId.</param>
		/// <param name="isDefault">Initial value of IsDefault.</param>
		/// <param name="ver">Initial value of Ver.</param>
		/// <param name="iD">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter CreateBankAccountAnalysisRptFilter(global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SelectBy selectBy, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.GroupingType groupingType, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.TransactionType transactionType, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.RateDateOptions rateDateOption, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider periodProvider, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.FormatType formatType, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SubPeriod subPeriod, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider reworkingProvider, bool activateReworking, bool activateAnticipation, bool includeCommissionsToReworking, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat outputFormat, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType defaultView, long layoutId, bool isDefault, int ver, long iD) {
            // The factory sets only the non-nullable values. Reference properties such as Code,
            // the date formulas and the entity path strings stay null, and single navigations stay
            // null, until the caller sets them.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter() {
				SelectBy = selectBy,
				GroupingType = groupingType,
				TransactionType = transactionType,
				RateDateOption = rateDateOption,
				PeriodProvider = periodProvider,
				FormatType = formatType,
				SubPeriod = subPeriod,
				ReworkingProvider = reworkingProvider,
				ActivateReworking = activateReworking,
				ActivateAnticipation = activateAnticipation,
				IncludeCommissionsToReworking = includeCommissionsToReworking,
				OutputFormat = outputFormat,
				DefaultView = defaultView,
				LayoutId = layoutId,
				IsDefault = isDefault,
				Ver = ver,
				Id = iD,
			};
		}
		
		/// <summary>
		/// There are no comments for Property SelectBy in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("SelectBy")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SelectBy SelectBy {
			get {
				return this._SelectBy;
			}
			set {
				this._SelectBy = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property GroupingType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("GroupingType")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.GroupingType GroupingType {
			get {
				return this._GroupingType;
			}
			set {
				this._GroupingType = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property TransactionType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("TransactionType")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.TransactionType TransactionType {
			get {
				return this._TransactionType;
			}
			set {
				this._TransactionType = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property RateDateOption in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("RateDateOption")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.RateDateOptions RateDateOption {
			get {
				return this._RateDateOption;
			}
			set {
				this._RateDateOption = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property PeriodProvider in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("PeriodProvider")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider PeriodProvider {
			get {
				return this._PeriodProvider;
			}
			set {
				this._PeriodProvider = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property FormatType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FormatType")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.FormatType FormatType {
			get {
				return this._FormatType;
			}
			set {
				this._FormatType = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property SubPeriod in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("SubPeriod")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.SubPeriod SubPeriod {
			get {
				return this._SubPeriod;
			}
			set {
				this._SubPeriod = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property ReworkingProvider in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("ReworkingProvider")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.OptionProvider ReworkingProvider {
			get {
				return this._ReworkingProvider;
			}
			set {
				this._ReworkingProvider = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property ActivateReworking in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("ActivateReworking")]
		public bool ActivateReworking {
			get {
				return this._ActivateReworking;
			}
			set {
				this._ActivateReworking = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property ActivateAnticipation in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("ActivateAnticipation")]
		public bool ActivateAnticipation {
			get {
				return this._ActivateAnticipation;
			}
			set {
				this._ActivateAnticipation = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property IncludeCommissionsToReworking in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IncludeCommissionsToReworking")]
		public bool IncludeCommissionsToReworking {
			get {
				return this._IncludeCommissionsToReworking;
			}
			set {
				this._IncludeCommissionsToReworking = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property FromDateFormula in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FromDateFormula")]
		public string FromDateFormula {
			get {
				return this._FromDateFormula;
			}
			set {
				this._FromDateFormula = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property ToDateFormula in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("ToDateFormula")]
		public string ToDateFormula {
			get {
				return this._ToDateFormula;
			}
			set {
				this._ToDateFormula = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property OutputFormat in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("OutputFormat")]
		public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat OutputFormat {
			get {
				return this._OutputFormat;
			}
			set {
				this._OutputFormat = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property DefaultView in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("DefaultView")]
		public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType DefaultView {
			get {
				return this._DefaultView;
			}
			set {
				this._DefaultView = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property LayoutId in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("LayoutId")]
		public long LayoutId {
			get {
				return this._LayoutId;
			}
			set {
				this._LayoutId = value;
			}
		}

		/// <summary>
		/// There are no comments for Property Code in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
		public string Code {
			get {
				return this._Code;
			}
			set {
				this._Code = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property IsDefault in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
		public bool IsDefault {
			get {
				return this._IsDefault;
			}
			set {
				this._IsDefault = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property EntityPath in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
		public string EntityPath {
			get {
				return this._EntityPath;
			}
			set {
				this._EntityPath = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property EntityPathSuffix in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
		public string EntityPathSuffix {
			get {
				return this._EntityPathSuffix;
			}
			set {
				this._EntityPathSuffix = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property EntityName in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
		public string EntityName {
			get {
				return this._EntityName;
			}
			set {
				this._EntityName = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Ver in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
		public int Ver {
			get {
				return this._Ver;
			}
			set {
				this._Ver = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Id in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id {
			get {
				return this._Id;
			}
			set {
				this._Id = value;
			}
		}

		/// <summary>
		/// There are no comments for Property Banks in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Banks")]
		public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> Banks {
			get {
				// Never null on a new instance, because the field starts as an empty collection; a
				// caller can still set it to null through the setter.
				return this._Banks;
			}
			set {
				// Replacing the collection swaps the list instance itself; the change is not
				// reported to the data service context by this setter.
				this._Banks = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Companies in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Companies")]
		public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> Companies {
			get {
				// Starts as an empty collection, as with Banks; null only if a caller assigns
				// null.
				return this._Companies;
			}
			set {
				this._Companies = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Currencies in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Currencies")]
		public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> Currencies {
			get {
				// Starts as an empty collection, as with Banks; null only if a caller assigns
				// null.
				return this._Currencies;
			}
			set {
				this._Currencies = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property AccForTerms in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccForTerms")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash AccForTerms {
			get {
				// Null until the related account is assigned or loaded; the filter can exist
				// without it.
				return this._AccForTerms;
			}
			set {
				this._AccForTerms = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property RptCcy in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("RptCcy")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency RptCcy {
			get {
				return this._RptCcy;
			}
			set {
				this._RptCcy = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property RefCcy in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("RefCcy")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency RefCcy {
			get {
				return this._RefCcy;
			}
			set {
				this._RefCcy = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property QuotationPlace in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("QuotationPlace")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.QuotationPlace QuotationPlace {
			get {
				return this._QuotationPlace;
			}
			set {
				this._QuotationPlace = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Accounts in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
		public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> Accounts {
			get {
				// Starts as an empty collection, as with Banks; null only if a caller assigns
				// null.
				return this._Accounts;
			}
			set {
				this._Accounts = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Property Profile in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
		public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile {
			get {
				return this._Profile;
			}
			set {
				this._Profile = value;
			}
		}
		
		/// <summary>
		/// The collection fields are initialised here rather than in the factory, so every
		/// instance, including ones the client builds from server data, starts with empty lists
		/// that can be added to without a null check.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> _Banks = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank>();
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> _Companies = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company>();
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> _Currencies = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency>();
		
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> _Accounts = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash>();
	}
}
