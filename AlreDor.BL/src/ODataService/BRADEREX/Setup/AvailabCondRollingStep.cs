namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
	/// <summary>
	/// There are no comments for Setup.AvailabCondRollingStep in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("AvailabCondRollingStep")]
	public class AvailabCondRollingStep : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AvailabCondRollingStep CreateAvailabCondRollingStep(int ID)
		{
			// Only the key is required here. Description, Formula and Owner stay null until set.
			// Unlike the cash grid types, this key is an int rather than a long.
			return new AvailabCondRollingStep
			{
				Id = ID
			};
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _Description;
		
		/// <summary>
		/// There are no comments for PropertyDescription in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				this._Description = value;
			}
		}
		/// <summary>
		/// Formula is held as an opaque string. This class never parses or validates it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _Formula;
		
		/// <summary>
		/// There are no comments for PropertyFormula in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Formula")]
		public string Formula
		{
			get
			{
				return this._Formula;
			}
			set
			{
				this._Formula = value;
			}
		}
		/// <summary>
		/// Id is the int key from KeyAttribute, and the context identifies the step by it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private int _Id;
		
		/// <summary>
		/// There are no comments for Setup.AvailabCondRollingStep in the schema.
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
		/// Owner is the AvailabilityCondition this step belongs to. It is null unless loaded or
		/// assigned.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailabilityCondition _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailabilityCondition Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
	}
}
