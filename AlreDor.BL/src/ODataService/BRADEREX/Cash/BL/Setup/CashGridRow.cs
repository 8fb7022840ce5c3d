namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridRow in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridRow")]
	public class CashGridRow : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new resource.
		/// </summary>
		/// <param name="order">Initial value of Order.</param>
		/// <param name="type">Initial value of Type.</param>
		/// <param name="isDebit">Initial value of IsDebit.</param>
		/// <param name="id">Initial value of Id.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static CashGridRow CreateCashGridRow(int order, CashGridRowType type, bool isDebit, long ID)
		{
			// Only the non-nullable properties are set here. Value, Caption, SystemCode and Owner
			// stay null until assigned. The key passed as ID becomes Id, which KeyAttribute marks
			// as the entity key, so two rows with the same Id are treated as one entity by the
			// context.
			return new CashGridRow
			{
				Order = order,
				Type = type,
				IsDebit = isDebit,
				Id = ID
			};
		}
		/// <summary>
		/// Order is a plain int with no range check, so duplicates or negative values are accepted
		/// here and left to the service to judge.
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
		private CashGridRowType _Type;
		
		/// <summary>
		/// There are no comments for PropertyType in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public CashGridRowType Type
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
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _Value;
		
		/// <summary>
		/// There are no comments for PropertyValue in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Value")]
		public string Value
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
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private string _Caption;
		
		/// <summary>
		/// There are no comments for PropertyCaption in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Caption")]
		public string Caption
		{
			get
			{
				return this._Caption;
			}
			set
			{
				this._Caption = value;
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private bool _IsDebit;
		
		/// <summary>
		/// There are no comments for PropertyIsDebit in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IsDebit")]
		public bool IsDebit
		{
			get
			{
				return this._IsDebit;
			}
			set
			{
				this._IsDebit = value;
			}
		}
		/// <summary>
		/// Id is the key named in KeyAttribute. Changing it after the entity is tracked by a
		/// DataServiceContext makes the client address a different resource.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private long _Id;
		
		/// <summary>
		/// There are no comments for Setup.CashGridRow in the schema.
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
		/// SystemCode and Owner are navigation properties. They hold only what was loaded or
		/// expanded, so null here does not prove the server has no related entity.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private CashGridCode _SystemCode;
		
		/// <summary>
		/// There are no comments for NavigationSystemCode in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("SystemCode")]
		public CashGridCode SystemCode
		{
			get
			{
				return this._SystemCode;
			}
			set
			{
				this._SystemCode = value;
			}
		}
		/// <summary>
		/// Owner holds a reference to the CashGridStructure the row belongs to. Setting it does not
		/// by itself send a link change to the service.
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
