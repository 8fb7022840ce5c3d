using MiroLin.BL.XEye;

namespace MiroLin.BL
{
	/// <summary>
	/// Entity that can be saved with validation warnings.
	/// </summary>
	public interface IEntityWithWarnings
	{
		bool HasWarnings { get; set; }
	}

	public interface IEntityWithWarnAndXEye : IEntityWithWarnings, IEntityWithXEye
	{
	}
}
