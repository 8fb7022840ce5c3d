/*
 * Client-side entity for one NetAddressCC record, keyed by Id. It holds a Main flag, Address and
 * Comment text, and references to a NetAddressType and an owning Company. OriginalNameAttribute
 * links each member to the name the service uses. KeyAttribute marks Id as the value that
 * identifies the entity. CreateNetAddressCC fills only the two value-type members. The others are
 * set through properties, which store the value as given, with no checks and no change notice.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for Microsoft.OData.Service.Generated.NetAddressCC in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressCC")]
    public partial class NetAddressCC : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// A bool has no null state, so Main is false unless set; that is why the factory asks for
        /// it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;

        /// <summary>
        /// Null until assigned; nothing here checks its format or length.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Address;

        /// <summary>
        /// Free text that may stay null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comment;

        /// <summary>
        /// Key value; it is 0 until assigned, so an entity made with new and never given an Id
        /// carries key 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// Reference to the address type; it stays null unless assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.NetAddressType _Type;

        /// <summary>
        /// Reference to the owning Company; it stays null unless assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.Company _Owner;

        /// <summary>
        /// Sets only main and ID, for example CreateNetAddressCC(true, 42) gives Main true and Id
        /// 42, with Address, Comment, Type and Owner still null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static NetAddressCC CreateNetAddressCC(bool main, long ID)
        {
            return new NetAddressCC
            {
                Main = main,
                Id = ID,
            };
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
        public bool Main
        {
            get
            {
                return this._Main;
            }
            // Plain assignment, so a tracking DataServiceContext learns of the change only when
            // told, for example through UpdateObject.
            set
            {
                this._Main = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Address")]
        public string Address
        {
            get
            {
                return this._Address;
            }
            // Any string, including null or empty, is stored as given.
            set
            {
                this._Address = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comment")]
        public string Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                this._Comment = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            // Id is the declared key, so this value is what ties this object to a record on the
            // service.
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public BL.NetAddressType Type
        {
            get
            {
                return this._Type;
            }
            // Stores the object itself; setting it does not set up the link on a context.
            set
            {
                this._Type = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BL.Company Owner
        {
            get
            {
                return this._Owner;
            }
            // Like Type, this only holds the reference; any link on the service has to be set up
            // through the context.
            set
            {
                this._Owner = value;
            }
        }
    }
}
