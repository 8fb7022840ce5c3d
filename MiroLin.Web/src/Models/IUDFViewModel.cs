/*
 * Internal view-model contract for one UDF value: definition id, owner id, code, typed value, data
 * type, length and decimals.
 */
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
 
namespace MiroLin.Web.Models
{
	internal interface IUDFViewModel<TDataType, TOwner, TOwnerId> : BL.IEntity
	{
		int DefId { get; set; }

		TOwnerId OwnrId { get; set; }

		string Code { get; set; }

		TDataType Value { get; set; }

		UDFDataType DataType { get; set; }

		int Length { get; set; }

		int Decimals { get; set; }
	}

}
