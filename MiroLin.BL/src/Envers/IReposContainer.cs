namespace MiroLin.BL.Envers
{
	/// <summary>
	/// Marks the holder of the repositories that the field setters of an audit restore use.
	/// </summary>
	public interface IReposContainer
	{
	}
}
