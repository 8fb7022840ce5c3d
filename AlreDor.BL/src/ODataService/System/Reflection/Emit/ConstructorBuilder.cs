/*
 * Declares client classes whose OriginalName attributes tie each one to the service type of the
 * same name. Their bases, such as ConstructorInfo, MethodInfo and TypeInfo, resolve to the classes
 * in the enclosing AlreDor.BL.ODataService.System.Reflection namespace. Only ConstructorBuilder,
 * MethodBuilder and DynamicMethod add a member: each keeps its own InitLocals flag and has a
 * static factory that sets it.
 */
namespace AlreDor.BL.ODataService.System.Reflection.Emit
{
    [global::Microsoft.OData.Client.OriginalNameAttribute("ConstructorBuilder")]
    public class ConstructorBuilder : ConstructorInfo
    {
        /// <summary>
        /// Sets the flag in an object initializer right after construction, so every other member
        /// keeps its default; each call returns a new object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.System.Reflection.Emit.ConstructorBuilder CreateConstructorBuilder(bool initLocals)
        {
            return new ConstructorBuilder()
            {
                InitLocals = initLocals
            };
        }

        /// <summary>
        /// Starts false, so an instance made with the parameterless constructor reports false until
        /// the property is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _InitLocals;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("InitLocals")]
        public bool InitLocals
        {
            get
            {
                return this._InitLocals;
            }
            set
            {
                this._InitLocals = value;
            }
        }
    }

    /// <summary>
    /// Adds no members; the attribute alone links it to the service's FieldBuilder type.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FieldBuilder")]
    public class FieldBuilder : FieldInfo
    {
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("PropertyBuilder")]
    public class PropertyBuilder : PropertyInfo
    {
    }

    /// <summary>
    /// Same InitLocals pattern as ConstructorBuilder but with its own field, so setting one class's
    /// flag never touches the other's.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("MethodBuilder")]
    public class MethodBuilder : MethodInfo
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.System.Reflection.Emit.MethodBuilder CreateMethodBuilder(bool initLocals)
        {
            return new MethodBuilder()
            {
                InitLocals = initLocals
            };
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _InitLocals;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("InitLocals")]
        public bool InitLocals
        {
            get
            {
                return this._InitLocals;
            }
            set
            {
                this._InitLocals = value;
            }
        }
    }

    /// <summary>
    /// Shares MethodInfo as its base with MethodBuilder, yet code that expects a MethodBuilder will
    /// not accept it.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DynamicMethod")]
    public class DynamicMethod : MethodInfo
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.System.Reflection.Emit.DynamicMethod CreateDynamicMethod(bool initLocals)
        {
            return new DynamicMethod()
            {
                InitLocals = initLocals
            };
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _InitLocals;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("InitLocals")]
        public bool InitLocals
        {
            get
            {
                return this._InitLocals;
            }
            set
            {
                this._InitLocals = value;
            }
        }
    }

    /// <summary>
    /// Being concrete, this class and the two below give a way to create the abstract TypeInfo.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EnumBuilder")]
    public class EnumBuilder : TypeInfo
    {
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("GenericTypeParameterBuilder")]
    public class GenericTypeParameterBuilder : TypeInfo
    {
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("TypeBuilder")]
    public class TypeBuilder : TypeInfo
    {
    }
}
