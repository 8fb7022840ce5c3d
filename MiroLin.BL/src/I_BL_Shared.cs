/*
 * Shared enums and small contracts for filters, calculated columns and entity traits.
 */
using System.ComponentModel.DataAnnotations;

namespace MiroLin.BL
{
	/// <summary>
	/// No Flags attribute despite the binary literals: Equal is 0 and the rest run from 2 to 14,
	/// leaving 1 unused. Each OrEqual value is its strict form plus one: LessThan 2 and
	/// LessThanOrEqual 3, GreaterThan 4 and GreaterThanOrEqual 5. Display names come from SR
	/// resources.
	/// </summary>
	public enum FilterOperator : byte
	{
		[Display(ResourceType = typeof(SR), Name = nameof(Equal))]
		Equal = 0,
		[Display(ResourceType = typeof(SR), Name = nameof(LessThan))]
		LessThan = 0b0000_0010,
		[Display(ResourceType = typeof(SR), Name = nameof(LessThanOrEqual))]
		LessThanOrEqual = 0b0000_0011,
		[Display(ResourceType = typeof(SR), Name = nameof(GreaterThan))]
		GreaterThan = 0b0000_0100,
		[Display(ResourceType = typeof(SR), Name = nameof(GreaterThanOrEqual))]
		GreaterThanOrEqual = 0b0000_0101,
		[Display(ResourceType = typeof(SR), Name = nameof(Contains))]
		Contains = 0b0000_0110,
		[Display(ResourceType = typeof(SR), Name = nameof(Like))]
		Like = 0b0000_0111,
		[Display(ResourceType = typeof(SR), Name = nameof(In))]
		In = 0b0000_1000,
		[Display(ResourceType = typeof(SR), Name = nameof(Null))]
		Null = 0b0000_1001,
		[Display(ResourceType = typeof(SR), Name = nameof(NotNull))]
		NotNull = 0b0000_1010,
		[Display(ResourceType = typeof(SR), Name = nameof(Exists))]
		Exists = 0b0000_1011,
		[Display(ResourceType = typeof(SR), Name = nameof(Fake))]
		Fake = 0b0000_1100,
		[Display(ResourceType = typeof(SR), Name = nameof(DoesNotContain))]
		DoesNotContain = 0b0000_1101,
		[Display(ResourceType = typeof(SR), Name = nameof(Changed))]
		Changed = 0b0000_1110,
	}

	/// <summary>
	/// AND is zero, so it is the default join.
	/// </summary>
	public enum FiltersJoinOperator
	{
		AND,
		OR
	}

	public interface ICalculatedColumn
	{
		MiroLin.BL.DB.FieldExpression ColumnExpression { get; }
		bool IsExpressionArgument { get; set; }
	}

	public interface ICanBeMain
	{
		bool Main { get; set; }
	}

	public interface ICmpPsevdo
	{
		object Id { get; set; }
	}

	/// <summary>
	/// AmountForCurrencyAttribute reads DecimalsNumber through this interface from the property its
	/// CurrencyPropertyName names and exports it as metadata.
	/// </summary>
	public interface ICurrency
	{
		byte DecimalsNumber { get; set; }
	}

	public interface IHasPredefined
	{
		bool IsPredefined { get; set; }
	}

	public interface IHasPredefinedDescription : IHasPredefined
	{
		string Description { get; set; }
	}

	public interface IListEntity
	{
		string Code { get; set; }
	}

	public interface IEntityTypeReference
	{
		string EntityPath { get; set; }
	}
}
