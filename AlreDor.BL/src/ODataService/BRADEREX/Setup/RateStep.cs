using AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup;
namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
	/// <summary>
	/// There are no comments for Setup.RateStep in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("RateStep")]
	public class RateStep : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="rate">Initial value of Rate.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static RateStep CreateRateStep(decimal rate, int ID)
		{
			// Rate is required, but Ceiling may stay null. A decimal keeps exact values such as
			// 0.015 without binary rounding.
			return new RateStep
			{
				Rate = rate,
				Id = ID
			};
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private decimal _Rate;
		
		/// <summary>
		/// There are no comments for PropertyRate in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Rate")]
		public decimal Rate
		{
			get
			{
				return this._Rate;
			}
			set
			{
				this._Rate = value;
			}
		}
		/// <summary>
		/// Ceiling is a nullable decimal, so null is distinct from 0. The code alone does not fix
		/// what null means for the step.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::System.Nullable<decimal> _Ceiling;
		
		/// <summary>
		/// There are no comments for PropertyCeiling in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Ceiling")]
		public global::System.Nullable<decimal> Ceiling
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
		/// Id is the int key from KeyAttribute, and the context identifies the step by it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private int _Id;
		
		/// <summary>
		/// There are no comments for Setup.RateStep in the schema.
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
		/// Owner points to the Commission the step belongs to. It is null unless loaded or
		/// assigned.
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
