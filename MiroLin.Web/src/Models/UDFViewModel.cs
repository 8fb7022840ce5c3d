using System;
using MiroLin.BL;
using MiroLin.Tech.BL.UDF;

namespace MiroLin.Web.Models
{
	/// <summary>The view model of one user-defined field value of a TOwner, with its version and its definition's data.</summary>
	internal class UDFViewModel<TDataType, TOwner, TOwnerId> : EntityVersioned<UdfId<UDFDef, TOwner>>, IUDFViewModel<TDataType, TOwner, TOwnerId>
		where TOwner : IEntity<TOwnerId>
	{
		public UDFViewModel() { }

		public UDFViewModel(IEntityUDF udf)
		{
			if (udf == null) throw new ArgumentNullException(nameof(udf));
			var owner = udf.Owner is TOwner o ? o : default(TOwner);
			Id = new UdfId<UDFDef, TOwner>(udf.Def, owner);
			DefId = udf.Def.Id;
			if (owner != null) OwnrId = owner.Id;
			Code = udf.Code;
			Ver = udf.Ver; // posted back: the card's binder reads each field's version
			if (udf.Value != null) Value = (TDataType)Convert.ChangeType(udf.Value, Nullable.GetUnderlyingType(typeof(TDataType)) ?? typeof(TDataType), System.Globalization.CultureInfo.InvariantCulture);
			DataType = udf.Def.UDFTp.DType;
			Length = udf.Def.UDFTp.Length;
			Decimals = udf.Def.UDFTp.Decimals;
		}

		public int DefId { get; set; }
		public TOwnerId OwnrId { get; set; }
		public string Code { get; set; }
		public TDataType Value { get; set; }
		public UDFDataType DataType { get; set; }
		public int Length { get; set; }
		public int Decimals { get; set; }
	}
}
