/*
 * Describes a type for an OData client as a set of member lists. TypeInfo extends Type with nine
 * collections: generic parameters, constructors, events, fields, members, methods, nested types,
 * properties and interfaces. Each collection starts empty, so on a fresh instance no getter
 * returns null. Every setter stores the given reference as is, so a null or shared collection can
 * be put in. Getters hand out the live collection, so adding to it changes the object directly.
 * TypeInfo is abstract; TypeDelegator here and the builder types in the Emit namespace are the
 * concrete classes that carry these lists.
 */
namespace AlreDor.BL.ODataService.System.Reflection
{
    /// <summary>
    /// Has no factory, so code creates a subclass instance and fills the collections either by
    /// adding to them or by replacing them.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TypeInfo")]
    public abstract class TypeInfo : Type
    {
        /// <summary>
        /// The field is written as Collection&lt;Type&gt;, but inside this namespace Type resolves
        /// to AlreDor.BL.ODataService.System.Type, the type the property exposes; that is why the
        /// setter can assign its value here without a cast.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<Type> _GenericTypeParameters = new global::System.Collections.ObjectModel.Collection<Type>();
        /// <summary>
        /// Holds types, not names; the list keeps insertion order and accepts duplicates, because
        /// Collection applies no uniqueness check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GenericTypeParameters")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Type> GenericTypeParameters
        {
            get
            {
                return this._GenericTypeParameters;
            }
            set
            {
                this._GenericTypeParameters = value;
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this list exists even for a
        /// subclass whose constructor does nothing. ConstructorBuilder from the Emit namespace
        /// derives from ConstructorInfo and can be listed here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.ConstructorInfo> _DeclaredConstructors = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.ConstructorInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredConstructors")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.ConstructorInfo> DeclaredConstructors
        {
            get
            {
                return this._DeclaredConstructors;
            }
            set
            {
                this._DeclaredConstructors = value;
            }
        }

        /// <summary>
        /// Replacing this list through the setter detaches the old one; items added later to the
        /// old reference no longer appear here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.EventInfo> _DeclaredEvents = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.EventInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredEvents")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.EventInfo> DeclaredEvents
        {
            get
            {
                return this._DeclaredEvents;
            }
            set
            {
                this._DeclaredEvents = value;
            }
        }

        /// <summary>
        /// FieldBuilder from the Emit namespace derives from FieldInfo and can be listed here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.FieldInfo> _DeclaredFields = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.FieldInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredFields")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.FieldInfo> DeclaredFields
        {
            get
            {
                return this._DeclaredFields;
            }
            set
            {
                this._DeclaredFields = value;
            }
        }

        /// <summary>
        /// Nothing links this list to the specific lists such as DeclaredFields or DeclaredMethods;
        /// adding a field to one does not add it to the other, so callers must keep them in step.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MemberInfo> _DeclaredMembers = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MemberInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredMembers")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MemberInfo> DeclaredMembers
        {
            get
            {
                return this._DeclaredMembers;
            }
            set
            {
                this._DeclaredMembers = value;
            }
        }

        /// <summary>
        /// Holds MethodInfo, so MethodBuilder and DynamicMethod instances from the Emit namespace
        /// can both be stored here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MethodInfo> _DeclaredMethods = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MethodInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredMethods")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.MethodInfo> DeclaredMethods
        {
            get
            {
                return this._DeclaredMethods;
            }
            set
            {
                this._DeclaredMethods = value;
            }
        }

        /// <summary>
        /// Each item is itself a TypeInfo with its own nine collections, so nested types form a
        /// tree that can be walked recursively.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.TypeInfo> _DeclaredNestedTypes = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.TypeInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredNestedTypes")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.TypeInfo> DeclaredNestedTypes
        {
            get
            {
                return this._DeclaredNestedTypes;
            }
            set
            {
                this._DeclaredNestedTypes = value;
            }
        }

        /// <summary>
        /// PropertyBuilder from the Emit namespace derives from PropertyInfo and fits here as well.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.PropertyInfo> _DeclaredProperties = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.PropertyInfo>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DeclaredProperties")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Reflection.PropertyInfo> DeclaredProperties
        {
            get
            {
                return this._DeclaredProperties;
            }
            set
            {
                this._DeclaredProperties = value;
            }
        }

        /// <summary>
        /// Typed as Type rather than TypeInfo, so this list accepts both plain Type instances and
        /// any TypeInfo subclass.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Type> _ImplementedInterfaces = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Type>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImplementedInterfaces")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.System.Type> ImplementedInterfaces
        {
            get
            {
                return this._ImplementedInterfaces;
            }
            // No null check: after null is assigned here, reads return null, and code that
            // iterates the list throws NullReferenceException.
            set
            {
                this._ImplementedInterfaces = value;
            }
        }
    }

    /// <summary>
    /// Adds no members of its own; every collection it exposes comes from TypeInfo and starts
    /// empty.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TypeDelegator")]
    public class TypeDelegator : TypeInfo
    {
    }
}
