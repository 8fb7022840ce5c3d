/*
 * Client-side shapes for one employee record served over OData. EmployeeSingle addresses a single
 * employee by its request path and can build a follow-on query for that employee's Files. Employee
 * holds the record's values once it is materialized. Navigating from the single only composes a
 * longer path on the shared DataServiceContext, and nothing is sent until the resulting query is
 * enumerated or executed. Employee is keyed on Id, and each OriginalName attribute fixes the wire
 * name of its member, so a member can be renamed in C# without changing what the service sees.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for EmployeeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EmployeeSingle")]
    public partial class EmployeeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Employee>
    {
        /// <summary>
        /// Cache for the Files query; it stays null until Files is first read, then holds the query
        /// built from this single's path for the life of the object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<EmployeeFileStore> _Files;

        /// <summary>
        /// Initialize a new EmployeeSingle object.
        /// </summary>
        public EmployeeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new EmployeeSingle object.
        /// </summary>
        public EmployeeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new EmployeeSingle object.
        /// </summary>
        public EmployeeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<Employee> query)
            : base(query)
        {
        }

        /// <summary>
        /// Query for the files that hang off this one employee; reading the property sends no
        /// request, it only yields a query that can be refined and run later.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Files")]
        public global::Microsoft.OData.Client.DataServiceQuery<EmployeeFileStore> Files
        {
            get
            {
                // A single created as non-composable cannot have segments appended, so every read
                // fails here, before any query is built or cached.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Files == null))
                {
                    // Built once from this single's path plus a Files segment, for example a
                    // single at Employees(5) yields a query for Employees(5)/Files; later reads
                    // return this same cached object rather than a fresh one.
                    this._Files = this.Context.CreateQuery<EmployeeFileStore>(this.GetPath("Files"));
                }
                return this._Files;
            }
        }
    }
    /// <summary>
    /// There are no comments for Employee in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Employee")]
    public partial class Employee : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing fields for the properties below: the value-typed ones start at 0 and the
        /// reference-typed ones start at null until they are assigned or filled in when a record is
        /// materialized.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Thumb;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Position;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private ContactE _Contact;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// Backs Id, the property that the KeyAttribute on this class names as the key.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        /// <summary>
        /// Create a new Employee object.
        /// </summary>
        /// <param name="thumb">Initial value of Thumb.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Employee CreateEmployee(long thumb, int ver, int ID)
        {
            // Only the value-typed properties take arguments, so Code, Position and Contact stay
            // null, while Files keeps the empty collection from its field initializer, which runs
            // before this object initializer.
            return new Employee
            {
                Thumb = thumb,
                Ver = ver,
                Id = ID,
            };
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }

        /// <summary>
        /// There are no comments for Thumb in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Thumb")]
        public long Thumb
        {
            get
            {
                return this._Thumb;
            }
            set
            {
                this._Thumb = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Position")]
        public string Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                this._Position = value;
            }
        }

        /// <summary>
        /// Holds whatever ContactE reference is assigned, null included; the accessors pass it
        /// through unchanged.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Contact")]
        public ContactE Contact
        {
            get
            {
                return this._Contact;
            }
            set
            {
                this._Contact = value;
            }
        }

        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        /// <summary>
        /// Files of a materialized employee, as data rather than a query; reading it never contacts
        /// the service.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Files")]
        public global::System.Collections.ObjectModel.Collection<EmployeeFileStore> Files
        {
            get
            {
                return this._Files;
            }
            // The setter accepts any collection, null included, so after an assignment callers
            // cannot rely on Files being non-null.
            set
            {
                this._Files = value;
            }
        }

        /// <summary>
        /// Created at construction so that code adding to Files on a new Employee, including one
        /// from CreateEmployee, does not have to create the collection first.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EmployeeFileStore> _Files = new global::System.Collections.ObjectModel.Collection<EmployeeFileStore>();
    }
}
