namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridBalanceRow in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridBalanceRow")]
	public class CashGridBalanceRow : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="order">Initial value of Order.</param>
		/// <param name="type">Initial value of Type.</param>
		/// <param name="aFType">Initial value of AFType.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static CashGridBalanceRow CreateCashGridBalanceRow(int order, CashGridBalanceType type, CashGridAFBalanceType aFType, long ID)
		{
			// Both enums, Type and AFType, must be supplied because they are non-nullable. An
			// unset enum would silently fall back to its zero value.
			return new CashGridBalanceRow
			{
				Order = order,
				Type = type,
				AFType = aFType,
				Id = ID
			};
		}
		/// <summary>
		/// Order is any int. Duplicates and negative values pass unchecked on the client.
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
		private CashGridBalanceType _Type;
		
		/// <summary>
		/// There are no comments for PropertyType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public CashGridBalanceType Type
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
		/// AFType is separate from Type and is serialised under the name AFType. Its default is the
		/// enum's zero value when it is not set.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private CashGridAFBalanceType _AFType;
		
		/// <summary>
		/// There are no comments for PropertyAFType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AFType")]
		public CashGridAFBalanceType AFType
		{
			get
			{
				return this._AFType;
			}
			set
			{
				this._AFType = value;
			}
		}
		/// <summary>
		/// Id is the entity key from KeyAttribute. The context identifies the balance row by it.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _Id;
		
		/// <summary>
		/// There are no comments for Setup.CashGridBalanceRow in the schema.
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
		/// Owner is the owning CashGridStructure. It is null unless loaded or assigned, and
		/// assignment alone does not change the link on the server.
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
