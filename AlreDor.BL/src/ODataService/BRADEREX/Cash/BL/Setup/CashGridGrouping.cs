namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridGrouping in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridGrouping")]
	public class CashGridGrouping : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="order">Initial value of Order.</param>
		/// <param name="type">Initial value of Type.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static CashGridGrouping CreateCashGridGrouping(int order, CashGridGroupingType type, long ID)
		{
			// Owner is left null here. Only Order, Type and the key Id are required, so a grouping
			// can be created before its structure is known.
			return new CashGridGrouping
			{
				Order = order,
				Type = type,
				Id = ID
			};
		}
		/// <summary>
		/// Order has no bounds or uniqueness check on the client. Any int, including zero or a
		/// duplicate, is kept as given.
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
		private CashGridGroupingType _Type;
		
		/// <summary>
		/// There are no comments for PropertyType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public CashGridGroupingType Type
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
		/// Id is the entity key from KeyAttribute. Entities that share it are resolved as the same
		/// instance by a tracking context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _Id;
		
		/// <summary>
		/// There are no comments for Setup.CashGridGrouping in the schema.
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
		/// Owner navigates to the owning CashGridStructure. It is null unless loaded, expanded or
		/// assigned, and assigning it does not by itself update the link on the server.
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
