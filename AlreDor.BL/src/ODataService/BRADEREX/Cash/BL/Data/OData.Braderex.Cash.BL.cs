/*
 * Client-side OData proxy types for four cash records. Each record has a query-single type, and
 * three of them also have an entity class. A single is built from a DataServiceContext and a URI
 * path. Its navigation properties add one segment to that path and return a further single for the
 * related record, so calls chain into a longer address before anything is sent. Entity classes
 * hold the key Id and the fields read or written, and each has a static factory that fills its
 * non-nullable fields. The OriginalName attributes tie each CLR name to the name used on the wire,
 * so that attribute string, not the property name, must match the service.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Represents an entity of type 'AccountBalanceBnk'.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceBnkSingle")]
    public partial class AccountBalanceBnkSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk>
    {
        /// <summary>
        /// Initialize a new AccountBalanceBnkSingle object.
        /// </summary>
        public AccountBalanceBnkSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AccountBalanceBnkSingle object.
        /// </summary>
        public AccountBalanceBnkSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AccountBalanceBnkSingle object.
        /// </summary>
        public AccountBalanceBnkSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk> query)
                    : base(query)
        {
        }

        #region Navigation Properties

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Acc
        {
            // On first read, builds a single for the related Account2Cash record, whose path is
            // this single's path plus the segment "Acc". Later reads return that same cached
            // object, so the child's path is fixed at the moment of first access. No request goes
            // out here; one is sent only when the returned single is executed.
            get
            {
                // A single built with isComposable set to false stands for a result that cannot
                // take further path segments. Navigation from it is refused before any child path
                // is built.
                if ((this.IsComposable == false))
                {
                    // Throwing leaves _Acc unset, so every later read on the same non-composable
                    // single throws again instead of returning a partial child.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Null means no child has been built yet. This class never clears the field once
                // it is set, so at most one Account2CashSingle exists per instance after the first
                // successful read.
                if ((this._Acc == null))
                {
                    // The child shares this.Context, so it is executed through the same context as
                    // its parent. GetPath appends the segment to this single's path; for a single
                    // addressed as Set(5), the child addresses Set(5)/Acc.
                    this._Acc = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, this.GetPath("Acc"));
                }
                // Repeated reads hand back the identical instance, so callers may compare it by
                // reference or compose further from it.
                return this._Acc;
            }
        }

        /// <summary>
        /// Cache for the Acc child query. It is filled only by the getter above, and only after the
        /// composability check has passed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Acc;

        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("User")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle User
        {
            // Same lazy pattern as Acc, but the child is a UserSingle from the Users namespace,
            // addressed by this single's path plus the segment "User".
            get
            {
                // The User navigation is refused for a non-composable single just as Acc is, so
                // both navigation properties fail the same way on such an object.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The User child is built once per AccountBalanceBnkSingle; _Acc and _User are
                // cached independently, so reading one never builds the other.
                if ((this._User == null))
                {
                    // The path segment passed to GetPath must match the navigation name on the
                    // wire, which is the same string as in this property's OriginalName attribute.
                    this._User = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("User"));
                }
                return this._User;
            }
        }

        /// <summary>
        /// Cache for the User child query. It stays null until the User getter first runs
        /// successfully.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _User;
        #endregion
    }

    /// <summary>
    /// Represents an entity of type 'AccountBalanceBnk'.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceBnk")]
    public partial class AccountBalanceBnk : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new AccountBalanceBnk object.
        /// </summary>
        /// <param name="balTp">Initial value of BalTp.</param>
        /// <param name="isDebitI">Initial value of IsDebitI.</param>
        /// <param name="amountI">Initial value of AmountI.</param>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk CreateAccountBalanceBnk(global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType balTp, bool isDebitI, decimal amountI, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long iD)
        {
            // The factory is the only place shown that sets several fields at once. ValueDate,
            // TrnDate, Notes, Acc and User are left null. No argument is checked, so zero or
            // negative amounts and unordered dates are stored exactly as given.
            AccountBalanceBnk accountBalanceBnk = new AccountBalanceBnk();
            accountBalanceBnk.BalTp = balTp;
            accountBalanceBnk.IsDebitI = isDebitI;
            // AmountI and IsDebitI are copied independently, so a call with amountI -50m and
            // isDebitI true keeps both values without reconciling them.
            accountBalanceBnk.AmountI = amountI;
            accountBalanceBnk.CreationDateTime = creationDateTime;
            accountBalanceBnk.ModificationDateTime = modificationDateTime;
            accountBalanceBnk.Ver = ver;
            // Id is the key named in the KeyAttribute, and the client builds this entity's URI
            // from it. Set it to the value the service knows before the object is attached to a
            // context or updated through one.
            accountBalanceBnk.Id = iD;
            // The returned object is detached. It reaches the service only once it has been added
            // to a DataServiceContext and the changes are saved.
            return accountBalanceBnk;
        }

        /// <summary>
        /// There are no comments for Property ValueDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        public global::System.Nullable<global::System.DateTimeOffset> ValueDate
        {
            // Returns the stored value. It is null when the factory was used, when nothing was
            // assigned, or when the service sent no value.
            get
            {
                return this._ValueDate;
            }
            // The setter only stores the value and raises no change notification. A change to an
            // entity the context already tracks is therefore sent only after the context has been
            // told that the entity changed.
            set
            {
                this._ValueDate = value;
            }
        }
        /// <summary>
        /// Nullable, so an unset value date reads as null rather than DateTimeOffset.MinValue;
        /// callers must handle the null case.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _ValueDate;

        /// <summary>
        /// There are no comments for Property TrnDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        public global::System.Nullable<global::System.DateTimeOffset> TrnDate
        {
            // Nullable like ValueDate and set independently of it. The class enforces no order or
            // relation between the two dates.
            get
            {
                return this._TrnDate;
            }
            set
            {
                this._TrnDate = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _TrnDate;

        /// <summary>
        /// There are no comments for Property BalTp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BalTp")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType BalTp
        {
            // The BalRecordType enum comes from the BalanceEngine namespace. An object made with
            // new and never assigned keeps the enum's zero value, which may not be any named
            // member.
            get
            {
                return this._BalTp;
            }
            set
            {
                this._BalTp = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType _BalTp;

        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes
        {
            // Free text. Null when absent, and no length or emptiness check happens on the client.
            get
            {
                return this._Notes;
            }
            set
            {
                this._Notes = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;

        /// <summary>
        /// There are no comments for Property IsDebitI in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDebitI")]
        public bool IsDebitI
        {
            // Stored independently of AmountI. Nothing in the class ties the flag to the sign of
            // the amount.
            get
            {
                return this._IsDebitI;
            }
            set
            {
                this._IsDebitI = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsDebitI;

        /// <summary>
        /// There are no comments for Property AmountI in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountI")]
        public decimal AmountI
        {
            // Decimal keeps amounts in exact base ten, so 0.1m + 0.2m equals 0.3m exactly, which
            // double arithmetic would not give.
            get
            {
                return this._AmountI;
            }
            set
            {
                this._AmountI = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountI;

        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // Non-nullable. An instance built with new rather than the factory carries
            // default(DateTimeOffset) until assigned.
            get
            {
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;

        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // No check keeps this value at or after CreationDateTime; any pair of timestamps is
            // accepted.
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;

        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // A plain int with no increment or comparison logic in this class. Whatever meaning it
            // carries comes from the service and from the code that sets it.
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // A long, so key values beyond the int range fit. This property is the one named by
            // the KeyAttribute on the class.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash Acc
        {
            // Unlike Acc on the single, this holds a materialized Account2Cash object, not a
            // query. It is null unless assigned or filled from a response that included the
            // related record.
            get
            {
                return this._Acc;
            }
            // Assigning only changes this object. The link between records on the service is
            // changed only through the context, not by this setter alone.
            set
            {
                this._Acc = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _Acc;

        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("User")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User User
        {
            // Holds a materialized User object or null. As with Acc, it is filled only by
            // assignment or by a response that carried the related user.
            get
            {
                return this._User;
            }
            set
            {
                this._User = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User _User;

    }

    /// <summary>
    /// Represents an entity of type 'AccountBalanceCf'.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceCfSingle")]
    public partial class AccountBalanceCfSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf>
    {
        /// <summary>
        /// Initialize a new AccountBalanceCfSingle object.
        /// </summary>
        public AccountBalanceCfSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AccountBalanceCfSingle object.
        /// </summary>
        public AccountBalanceCfSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AccountBalanceCfSingle object.
        /// </summary>
        public AccountBalanceCfSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf> query)
                    : base(query)
        {
        }

        #region Navigation Properties

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Acc
        {
            // Same lazy child construction as in AccountBalanceBnkSingle. Only the parent path
            // differs, because it comes from this single's own path.
            get
            {
                // The composability check runs before the cache check, so even a child built
                // earlier is not returned once the single is non-composable.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    // The child path is this single's path plus "Acc", built through GetPath and
                    // bound to the parent's context.
                    this._Acc = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }

        /// <summary>
        /// Cache for the Acc child of AccountBalanceCfSingle, built on first successful read and
        /// kept for the lifetime of the object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Acc;

        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("User")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle User
        {
            // Lazily builds the UserSingle for this record, addressed as this single's path plus
            // "User", and caches it for later reads.
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._User == null))
                {
                    // The parent's context is shared, so queries through this child run in the
                    // same session as the parent.
                    this._User = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("User"));
                }
                return this._User;
            }
        }

        /// <summary>
        /// Cache for the User child; null until the first successful read of User.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _User;
        #endregion
    }

    /// <summary>
    /// Represents an entity of type 'AccountBalanceCf'.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceCf")]
    public partial class AccountBalanceCf : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new AccountBalanceCf object.
        /// </summary>
        /// <param name="balTp">Initial value of BalTp.</param>
        /// <param name="isDebitI">Initial value of IsDebitI.</param>
        /// <param name="amountI">Initial value of AmountI.</param>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf CreateAccountBalanceCf(global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType balTp, bool isDebitI, decimal amountI, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long iD)
        {
            // Mirrors CreateAccountBalanceBnk field for field. Only the entity type, and so its
            // wire name, differs, so a change to one factory's parameters is not reflected in the
            // other.
            AccountBalanceCf accountBalanceCf = new AccountBalanceCf();
            accountBalanceCf.BalTp = balTp;
            accountBalanceCf.IsDebitI = isDebitI;
            accountBalanceCf.AmountI = amountI;
            accountBalanceCf.CreationDateTime = creationDateTime;
            accountBalanceCf.ModificationDateTime = modificationDateTime;
            accountBalanceCf.Ver = ver;
            // Id is the key named in the KeyAttribute and is used to address this entity on the
            // service.
            accountBalanceCf.Id = iD;
            // Returns a detached object with ValueDate, TrnDate, Notes, Acc and User still null.
            return accountBalanceCf;
        }

        /// <summary>
        /// There are no comments for Property ValueDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        public global::System.Nullable<global::System.DateTimeOffset> ValueDate
        {
            // Null when unset or when the service sent no value date.
            get
            {
                return this._ValueDate;
            }
            set
            {
                this._ValueDate = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _ValueDate;

        /// <summary>
        /// There are no comments for Property TrnDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        public global::System.Nullable<global::System.DateTimeOffset> TrnDate
        {
            // Nullable and independent of ValueDate; either one can be null while the other holds
            // a value.
            get
            {
                return this._TrnDate;
            }
            set
            {
                this._TrnDate = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _TrnDate;

        /// <summary>
        /// There are no comments for Property BalTp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BalTp")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType BalTp
        {
            // Defaults to the enum's zero value when nothing is assigned.
            get
            {
                return this._BalTp;
            }
            set
            {
                this._BalTp = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.BalRecordType _BalTp;

        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes
        {
            // Null when absent; stored as given with no trimming or length check.
            get
            {
                return this._Notes;
            }
            set
            {
                this._Notes = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;

        /// <summary>
        /// There are no comments for Property IsDebitI in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDebitI")]
        public bool IsDebitI
        {
            // Kept separately from AmountI; the class does not derive one from the other.
            get
            {
                return this._IsDebitI;
            }
            set
            {
                this._IsDebitI = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsDebitI;

        /// <summary>
        /// There are no comments for Property AmountI in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountI")]
        public decimal AmountI
        {
            // Decimal, so sums of stored amounts stay exact in base ten.
            get
            {
                return this._AmountI;
            }
            set
            {
                this._AmountI = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountI;

        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // Non-nullable; default(DateTimeOffset) unless assigned or set by the factory.
            get
            {
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;

        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // No ordering against CreationDateTime is enforced here.
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;

        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Plain int with no logic around it in this class.
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // Key property; a long, like the Id of the other entities in this namespace.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash Acc
        {
            // Materialized Account2Cash or null; it is not a query and does not load anything on
            // read.
            get
            {
                return this._Acc;
            }
            set
            {
                this._Acc = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _Acc;

        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("User")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User User
        {
            // Materialized User or null; reading it sends no request.
            get
            {
                return this._User;
            }
            set
            {
                this._User = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User _User;

    }

    /// <summary>
    /// Represents an entity of type 'BalanceWatermarkBnkC'.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkBnkCSingle")]
    public partial class BalanceWatermarkBnkCSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC>
    {
        /// <summary>
        /// Initialize a new BalanceWatermarkBnkCSingle object.
        /// </summary>
        public BalanceWatermarkBnkCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new BalanceWatermarkBnkCSingle object.
        /// </summary>
        public BalanceWatermarkBnkCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new BalanceWatermarkBnkCSingle object.
        /// </summary>
        public BalanceWatermarkBnkCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC> query)
                    : base(query)
        {
        }

        #region Navigation Properties

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Acc
        {
            // The only navigation on this single. A BalanceWatermarkBnkCSingle offers no User
            // path, so reaching a user from here has to go through Acc or another route.
            get
            {
                // A non-composable watermark single refuses navigation just like the other
                // singles.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    // Builds the Account2CashSingle once from this single's path plus "Acc",
                    // through the parent's context.
                    this._Acc = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }

        /// <summary>
        /// Cache for the Acc child of the watermark single.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Acc;
        #endregion
    }

    /// <summary>
    /// Represents an entity of type 'BalanceWatermarkBnkC'.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkBnkC")]
    public partial class BalanceWatermarkBnkC : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BalanceWatermarkBnkC object.
        /// </summary>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC CreateBalanceWatermarkBnkC(global::System.DateTimeOffset date, long iD)
        {
            // The factory needs only Date and Id; Acc stays null until assigned or filled from a
            // response.
            BalanceWatermarkBnkC balanceWatermarkBnkC = new BalanceWatermarkBnkC();
            balanceWatermarkBnkC.Date = date;
            balanceWatermarkBnkC.Id = iD;
            return balanceWatermarkBnkC;
        }

        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Date")]
        public global::System.DateTimeOffset Date
        {
            // Non-nullable. Unlike the nullable dates of the balance entities, an unset instance
            // reads as default(DateTimeOffset) rather than null.
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // Key property named in the KeyAttribute; a long.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash Acc
        {
            // Related Account2Cash record as a materialized object, or null; the only relation
            // this entity carries.
            get
            {
                return this._Acc;
            }
            set
            {
                this._Acc = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _Acc;

    }

    /// <summary>
    /// Represents an entity of type 'CashBnkBalanceImpact'.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBnkBalanceImpactSingle")]
    public partial class CashBnkBalanceImpactSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact>
    {
        /// <summary>
        /// Initialize a new CashBnkBalanceImpactSingle object.
        /// </summary>
        public CashBnkBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                    : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new CashBnkBalanceImpactSingle object.
        /// </summary>
        public CashBnkBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                    : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new CashBnkBalanceImpactSingle object.
        /// </summary>
        public CashBnkBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> query)
                    : base(query)
        {
        }

        #region Navigation Properties

        /// <summary>
        /// There are no comments for StatementTp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementTp")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle StatementTp
        {
            // Builds a single for the related bank statement type, a type from the GeneralSetup
            // namespace, addressed as this single's path plus "StatementTp". It is cached after
            // the first successful read.
            get
            {
                // Navigation from a non-composable impact single is refused before any child is
                // built.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._StatementTp == null))
                {
                    // The segment string must match the navigation name in the OriginalName
                    // attribute above.
                    this._StatementTp = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle(this.Context, this.GetPath("StatementTp"));
                }
                return this._StatementTp;
            }
        }

        /// <summary>
        /// Cache for the StatementTp child; independent of _Acc.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle _StatementTp;

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Acc
        {
            // Same lazy construction as StatementTp, but for the related Account2Cash record under
            // the segment "Acc".
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    // Shares the parent's context, so both navigation children of this single run
                    // through the same context.
                    this._Acc = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }

        /// <summary>
        /// Cache for the Acc child of the impact single; null until its first successful read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Acc;
        #endregion
    }

}
