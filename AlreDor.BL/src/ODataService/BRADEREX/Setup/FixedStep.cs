using AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup;
namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
	/// <summary>
	/// There are no comments for Setup.FixedStep in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("FixedStep")]
	public class FixedStep : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="value">Initial value of Value.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static FixedStep CreateFixedStep(decimal value, int ID)
		{
			// Value is required, while Ceiling may stay null and Owner stays unset.
			return new FixedStep
			{
				Value = value,
				Id = ID
			};
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private decimal _Value;
		
		/// <summary>
		/// There are no comments for PropertyValue in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Value")]
		public decimal Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				this._Value = value;
			}
		}
		/// <summary>
		/// Ceiling here is a nullable int, unlike RateStep's nullable decimal. Fractional ceilings
		/// cannot be stored, and null is distinct from 0.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Nullable<int> _Ceiling;
		
		/// <summary>
		/// There are no comments for PropertyCeiling in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Ceiling")]
		public global::System.Nullable<int> Ceiling
		{
			get
			{
				return this._Ceiling;
			}
			set
			{
				this._Ceiling = value;
			}
		}
		/// <summary>
		/// Id is the int key from KeyAttribute, and tracking resolves the step by it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private int _Id;
		
		/// <summary>
		/// There are no comments for Setup.FixedStep in the schema.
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
		/// Owner is the owning Commission. It is null unless loaded or assigned.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private Commission _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public Commission Owner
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
