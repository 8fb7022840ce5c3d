/*
 * Defines client-side OData types for user roles, user profiles and entity approval rules,
 * covering both the objects a DataServiceContext loads and tracks and the query wrappers that
 * address them on the server. The entity classes keep each property in a private field, and their
 * navigation collections start as empty lists; the static Create methods fill in only the
 * value-type properties, which cannot be left null. The Single classes hold a context and a path
 * to one entity, and each navigation property builds a child query for that path plus a segment,
 * then caches it. The ByKey extensions join the two sides: they take a set query and a key and
 * return the matching Single, so a typical chain is set query, ByKey, navigation property, then
 * execution by the library.
 */
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Users {
    /// <summary>
    /// There are no comments for UserRole in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("UserRole")]
    public class UserRole : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param><param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static UserRole CreateUserRole(int ver, int ID) {
            // Only Ver and Id are set; Code and Description stay null, and SecurityPolicies and
            // Users keep the empty collections their field initializers create, so a caller can
            // Add related objects at once. Example: CreateUserRole(1, 42) yields Ver 1, Id 42,
            // Code null and two empty collections.
            return new UserRole() {
                Ver = ver,
                Id = ID};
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
        /// Backing store for Code. The property does no checks, so null, empty or duplicate codes
        /// are stored as given and sent as they are.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Ver is one of the two values the factory insists on; nothing in this class changes
            // it, so any new value must come from the caller or from data the context loads.
            get {
                return this._Ver;
            }
            set {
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
        public int Id {
            // Id is the property named by the class-level KeyAttribute, so the client library
            // takes the entity's key from it; here it is an int, which matches the int overload of
            // ByKey for UserRole.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
        /// <summary>
        /// There are no comments for Property SecurityPolicies in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SecurityPolicies")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Security.SecurityPolicy> SecurityPolicies {
            get {
                return this._SecurityPolicies;
            }
            set {
                this._SecurityPolicies = value;
            }
        }
        /// <summary>
        /// Starts as an empty collection, not null, so callers can enumerate or Add without a null
        /// check; the setter takes any replacement without checking it, including null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Security.SecurityPolicy> _SecurityPolicies = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Security.SecurityPolicy>();
        /// <summary>
        /// There are no comments for Property Users in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Users")]
        public global::System.Collections.ObjectModel.Collection<User> Users {
            get {
                return this._Users;
            }
            set {
                this._Users = value;
            }
        }
        /// <summary>
        /// Same pattern as SecurityPolicies: the field initializer runs for each new UserRole, so
        /// each one gets its own empty list of User.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<User> _Users = new global::System.Collections.ObjectModel.Collection<User>();
    }
    /// <summary>
    /// Represents a single navigation value that supports subsequent composition by using the OData querying syntax.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("UserProfileSingle")]
    public class UserProfileSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<UserProfile> {
        /// <summary>
        /// Initialize a new UserProfileSingle object.
        /// </summary>
        public UserProfileSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new UserProfileSingle object.
        /// </summary>
        public UserProfileSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new UserProfileSingle object.
        /// </summary>
        public UserProfileSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<UserProfile> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Filters in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Filters")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters> Filters {
            get {
                // The composability check comes before the cache, so the cached field is neither
                // read nor filled while IsComposable is false, and the caller gets
                // NotSupportedException with no query built.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Lazy build: the first read creates the child query and later reads return that
                // same instance, so repeated access does not allocate a new query each time.
                if ((this._Filters == null)) {
                    // GetPath adds the segment to this object's own path, so a profile addressed
                    // by a path ending in (7) gives a query whose path ends in (7)/Filters,
                    // created on the same context as the parent.
                    this._Filters = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters>(this.GetPath("Filters"));
                }
                return this._Filters;
            }
        }
        /// <summary>
        /// Cache for Filters; it stays null until the first read of the property that passes the
        /// composability check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters> _Filters;
        /// <summary>
        /// There are no comments for Layouts in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Layouts")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters> Layouts {
            get {
                // Same guard as Filters; each navigation property checks on its own, so an
                // unguarded copy would let one segment be built where the others are refused.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Layouts == null)) {
                    // Same lazy build as Filters, but with the Layouts segment and
                    // EntityViewParameters as the element type.
                    this._Layouts = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>(this.GetPath("Layouts"));
                }
                return this._Layouts;
            }
        }
        /// <summary>
        /// Cache for Layouts, kept apart from the Filters cache so each segment has its own query
        /// object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters> _Layouts;
        /// <summary>
        /// There are no comments for Dashboards in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Dashboards")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard> Dashboards {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dashboards == null)) {
                    // Builds the Dashboards child query once per UserProfileSingle; two wrappers
                    // for the same profile each build and keep their own.
                    this._Dashboards = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard>(this.GetPath("Dashboards"));
                }
                return this._Dashboards;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard> _Dashboards;
        /// <summary>
        /// There are no comments for Settings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Settings")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore> Settings {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Settings == null)) {
                    // Last of the four profile navigations; the segment text must match the
                    // server's navigation name exactly, because it is pasted into the path as
                    // given.
                    this._Settings = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore>(this.GetPath("Settings"));
                }
                return this._Settings;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore> _Settings;
    }
    /// <summary>
    /// There are no comments for UserProfile in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("UserProfile")]
    public class UserProfile : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="type">Initial value of Type.</param><param name="ver">Initial value of Ver.</param><param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static UserProfile CreateUserProfile(AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileType type, int ver, long ID) {
            // Sets the three value-type properties; Type is taken from the caller because the enum
            // field would otherwise stay at the zero value of UserProfileType. Example:
            // CreateUserProfile(t, 1, 7) gives Type t, Ver 1, Id 7, with all strings null and all
            // four collections empty.
            return new UserProfile() {
                Type = type,
                Ver = ver,
                Id = ID};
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        /// <summary>
        /// There are no comments for Property Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileType Type {
            // Type returns whatever was stored, with no check that it is a defined member of
            // UserProfileType.
            get {
                return this._Type;
            }
            set {
                this._Type = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileType _Type;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes {
            get {
                return this._Notes;
            }
            set {
                this._Notes = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
        /// <summary>
        /// There are no comments for Property DefaultModuleCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultModuleCode")]
        public string DefaultModuleCode {
            // DefaultModuleCode is stored with no link to AllowedModulesString; this class does
            // not check that the default is among the allowed modules.
            get {
                return this._DefaultModuleCode;
            }
            set {
                this._DefaultModuleCode = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _DefaultModuleCode;
        /// <summary>
        /// There are no comments for Property AllowedModulesString in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AllowedModulesString")]
        public string AllowedModulesString {
            // Kept as one plain string; nothing here splits or parses it, so its format is left to
            // whatever code reads it.
            get {
                return this._AllowedModulesString;
            }
            set {
                this._AllowedModulesString = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _AllowedModulesString;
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // The KeyAttribute names this property as the key; it is a long, unlike UserRole's int
            // Id, which is why the UserProfile overload of ByKey takes a long.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property Filters in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Filters")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters> Filters {
            get {
                return this._Filters;
            }
            set {
                this._Filters = value;
            }
        }
        /// <summary>
        /// In-memory counterpart of UserProfileSingle.Filters: this list holds loaded or added
        /// objects on the client, while the Single property only describes a server path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters> _Filters = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters>();
        /// <summary>
        /// There are no comments for Property Layouts in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Layouts")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters> Layouts {
            get {
                return this._Layouts;
            }
            set {
                this._Layouts = value;
            }
        }
        /// <summary>
        /// Empty list per instance, as with Filters; replacing it through the setter drops the old
        /// list reference from this object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters> _Layouts = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>();
        /// <summary>
        /// There are no comments for Property Dashboards in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Dashboards")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard> Dashboards {
            get {
                return this._Dashboards;
            }
            set {
                this._Dashboards = value;
            }
        }
        /// <summary>
        /// Holds Dashboard objects tied to this profile on the client side; starting empty means a
        /// new profile can be built and filled before it is sent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard> _Dashboards = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards.Dashboard>();
        /// <summary>
        /// There are no comments for Property Settings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Settings")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore> Settings {
            get {
                return this._Settings;
            }
            set {
                this._Settings = value;
            }
        }
        /// <summary>
        /// Last navigation collection; like the others it is never shared between new instances,
        /// because each field initializer creates its own Collection.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore> _Settings = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings.AppSettingStore>();
    }
    /// <summary>
    /// Class containing all extension methods
    /// </summary>
    public static class ExtensionMethods {
        
        /// <summary>
        /// Dictionary overload: the caller's name and value pairs go unchanged into the library's
        /// key formatting, so the dictionary alone decides the key text, and for User it would
        /// normally hold one Id entry.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            // GetKeyString turns the key into URL text and GetKeyPath appends it to the set
            // query's path in parentheses; the new UserSingle uses the source's context, so later
            // requests go through that same context.
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Convenience overload for the single Id key: it builds a one-entry dictionary and then
        /// follows the same steps as the dictionary overload above.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> source, int id) {
            // Capacity 1 because exactly one entry is added; the name __key avoids clashing with
            // the keys parameter of the other overload's pattern.
            global::System.Collections.Generic.Dictionary<string, object> __key = new global::System.Collections.Generic.Dictionary<string, object>(1);
            // The entry name must match the KeyAttribute on the entity; with id 42 the single-key
            // text is 42, so the resulting path ends in (42).
            __key.Add("Id", id);
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, __key)));
        }
        
        /// <summary>
        /// UserRole version of the dictionary overload, returning a UserRoleSingle built the same
        /// way as the User version.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRoleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRole> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRoleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Takes an int because UserRole.Id is an int; the boxed int goes into the dictionary, and
        /// the key formatting depends on that value's runtime type.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRoleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRole> source, int id) {
            global::System.Collections.Generic.Dictionary<string, object> __key = new global::System.Collections.Generic.Dictionary<string, object>(1);
            __key.Add("Id", id);
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserRoleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, __key)));
        }
        
        /// <summary>
        /// UserProfile version of the dictionary overload; it returns UserProfileSingle, so the
        /// Filters, Layouts, Dashboards and Settings navigations are available on the result.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Takes a long to match UserProfile.Id; passing an int literal still works, since C#
        /// widens it to long before the call.
        /// </summary>
        public static AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile> source, long id) {
            global::System.Collections.Generic.Dictionary<string, object> __key = new global::System.Collections.Generic.Dictionary<string, object>(1);
            // The value is boxed as a long; example: ByKey(7) on a profile set query gives a
            // UserProfileSingle whose path ends in (7), and its Settings property then points at
            // (7)/Settings.
            __key.Add("Id", id);
            return new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, __key)));
        }
    }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess {
    /// <summary>
    /// Represents a single navigation value that supports subsequent composition by using the OData querying syntax.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityApprovalRuleSingle")]
    public class EntityApprovalRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityApprovalRule> {
        /// <summary>
        /// Initialize a new EntityApprovalRuleSingle object.
        /// </summary>
        public EntityApprovalRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new EntityApprovalRuleSingle object.
        /// </summary>
        public EntityApprovalRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new EntityApprovalRuleSingle object.
        /// </summary>
        public EntityApprovalRuleSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityApprovalRule> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Steps in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Steps")]
        public global::Microsoft.OData.Client.DataServiceQuery<ApprovalStep> Steps {
            get {
                // Refuses navigation from a wrapper that the base class reports as not composable,
                // before any query is created or cached.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // First read builds the Steps query and stores it; later reads return the stored
                // object.
                if ((this._Steps == null)) {
                    // The path becomes this rule's path plus /Steps, and the element type is
                    // ApprovalStep, so the query can be narrowed further with the
                    // ApprovalStepSingle type.
                    this._Steps = base.Context.CreateQuery<ApprovalStep>(this.GetPath("Steps"));
                }
                return this._Steps;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<ApprovalStep> _Steps;
    }
    /// <summary>
    /// There are no comments for EntityApprovalRule in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityApprovalRule")]
    public class EntityApprovalRule : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="isActive">Initial value of IsActive.</param><param name="proirity">Initial value of Proirity.</param>
        /// <param name="entity">Initial value of Entity.</param><param name="ver">Initial value of Ver.</param><param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityApprovalRule CreateEntityApprovalRule(bool isActive, int proirity, global::System.Guid entity, int ver, long ID) {
            // All five parameters are value types (bool, int, Guid, int, long), which is why the
            // factory requires them; Code, Description and ActionsString stay null and Steps
            // starts empty. Example: CreateEntityApprovalRule(true, 2, g, 1, 10) gives an active
            // rule with Proirity 2 for Entity g, Ver 1, Id 10.
            return new EntityApprovalRule() {
                IsActive = isActive,
                Proirity = proirity,
                Entity = entity,
                Ver = ver,
                Id = ID};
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property IsActive in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsActive")]
        public bool IsActive {
            // A plain bool; nothing in this class filters rules by it, so inactive rules are
            // loaded, tracked and sent like any other.
            get {
                return this._IsActive;
            }
            set {
                this._IsActive = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsActive;
        /// <summary>
        /// There are no comments for Property Proirity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Proirity")]
        public int Proirity {
            // Only an int stored as given; this class does not sort, compare or limit rules by it.
            get {
                return this._Proirity;
            }
            set {
                this._Proirity = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Proirity;
        /// <summary>
        /// There are no comments for Property Entity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Entity")]
        public global::System.Guid Entity {
            // A Guid value, not a navigation reference, so reading it loads no related object;
            // until set it holds default(Guid).
            get {
                return this._Entity;
            }
            set {
                this._Entity = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Guid _Entity;
        /// <summary>
        /// There are no comments for Property ActionsString in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ActionsString")]
        public string ActionsString {
            // Stored as one string with no parsing here, the same approach as AllowedModulesString
            // on UserProfile.
            get {
                return this._ActionsString;
            }
            set {
                this._ActionsString = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ActionsString;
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Key property per the KeyAttribute; a long like UserProfile.Id.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property Steps in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Steps")]
        public global::System.Collections.ObjectModel.Collection<ApprovalStep> Steps {
            // Client-side list of the rule's steps; the matching server path is
            // EntityApprovalRuleSingle.Steps.
            get {
                return this._Steps;
            }
            set {
                this._Steps = value;
            }
        }
        /// <summary>
        /// Each new rule gets its own empty list, so steps can be added before the rule is saved.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<ApprovalStep> _Steps = new global::System.Collections.ObjectModel.Collection<ApprovalStep>();
    }
    /// <summary>
    /// Represents a single navigation value that supports subsequent composition by using the OData querying syntax.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalStepSingle")]
    public class ApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ApprovalStep> {
        /// <summary>
        /// Initialize a new ApprovalStepSingle object.
        /// </summary>
        public ApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new ApprovalStepSingle object.
        /// </summary>
        public ApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new ApprovalStepSingle object.
        /// </summary>
        public ApprovalStepSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<ApprovalStep> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Users in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Users")]
        public global::Microsoft.OData.Client.DataServiceQuery<ApprovalStepUser> Users {
            get {
                // Same composability guard as the other navigations; the three collection queries
                // and Owner each repeat it.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Users == null)) {
                    // Element type is ApprovalStepUser, a separate entity type from Users.User, so
                    // this query returns those link objects rather than users directly.
                    this._Users = base.Context.CreateQuery<ApprovalStepUser>(this.GetPath("Users"));
                }
                return this._Users;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<ApprovalStepUser> _Users;
        /// <summary>
        /// There are no comments for Validators in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Validators")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> Validators {
            // Points at the Users.User type from the other namespace, hence the full type name;
            // the segment is Validators.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Validators == null)) {
                    // Built once and cached in _Validators; the path is this step's path plus
                    // /Validators.
                    this._Validators = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User>(this.GetPath("Validators"));
                }
                return this._Validators;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> _Validators;
        /// <summary>
        /// There are no comments for RollbackValidators in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RollbackValidators")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> RollbackValidators {
            // Same element type as Validators but a separate segment and a separate cache, so the
            // two user lists are queried independently and never returned from each other's field.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._RollbackValidators == null)) {
                    // Segment text RollbackValidators is pasted into the path as given, so it must
                    // match the server's navigation name exactly.
                    this._RollbackValidators = base.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User>(this.GetPath("RollbackValidators"));
                }
                return this._RollbackValidators;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> _RollbackValidators;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityApprovalRuleSingle Owner {
            // Unlike the collection navigations, Owner yields a single-entity wrapper rather than
            // a DataServiceQuery, so callers can keep navigating, for example from a step to its
            // Owner and then to Owner.Steps.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null)) {
                    // Uses the two-argument constructor, so this object's IsComposable value is
                    // not passed along explicitly; the new wrapper shares the context and its path
                    // is this step's path plus /Owner.
                    this._Owner = new EntityApprovalRuleSingle(base.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        /// <summary>
        /// Cache for Owner, created on first access and reused after that, like the query caches
        /// above.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityApprovalRuleSingle _Owner;
    }
}
