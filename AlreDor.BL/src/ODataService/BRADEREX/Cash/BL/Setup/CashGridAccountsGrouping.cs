namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridAccountsGrouping in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridAccountsGrouping")]
	public class CashGridAccountsGrouping : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="order">Initial value of Order.</param>
		/// <param name="type">Initial value of Type.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static CashGridAccountsGrouping CreateCashGridAccountsGrouping(int order, CashGridAccountsGroupingType type, long ID)
		{
			// Only the value-type properties and the key are set, and Owner remains null. The
			// parameter ID fills the Id key declared in KeyAttribute.
			return new CashGridAccountsGrouping
			{
				Order = order,
				Type = type,
				Id = ID
			};
		}
		/// <summary>
		/// Order accepts any int. Ordering rules such as uniqueness within a structure are not
		/// enforced by this class.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private int _Order;
		
		/// <summary>
		/// There are no comments for PropertyOrder in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Order")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				this._Order = value;
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private CashGridAccountsGroupingType _Type;
		
		/// <summary>
		/// There are no comments for PropertyType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public CashGridAccountsGroupingType Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
		/// <summary>
		/// Id is the key used to identify this grouping. Altering it on a tracked instance points
		/// later updates at another resource.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _Id;
		
		/// <summary>
		/// There are no comments for Setup.CashGridAccountsGrouping in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id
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
		/// Owner is a navigation to CashGridStructure. A null value only means it was not loaded or
		/// set on this client instance.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private CashGridStructure _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public CashGridStructure Owner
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
