namespace MiroLin.BL.ImportModels
{
	/// <summary>
	/// Parameter that can be embedded in SQL procedure call instead of Argument Name
	/// NOTE: in <see cref="IImportPersistenceProcess"/> the value will be embedded in SQL statement without
	/// any escaping/preventing SQL injection etc - to prevent insecure SQL should be manually
	/// controlled by enabling support of this interface and inspecting values for unsafe SQL.
	/// </summary>
	public interface IParameterWithFieldExpressionName
	{
		/// <summary>
		/// The value goes into SQL text unescaped, so it must be checked before this interface is
		/// supported.
		/// </summary>
		string FieldExpressionName { get; set; }
	}
}
