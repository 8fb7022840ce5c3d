#region using

using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.UDF;

using MiroLin.Tools;
#endregion

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// User-defined fields for entity `Account`.
	///  <h3>User-defined fields and core version compatibility</h3>
	/// <para>
	/// User-defined fields are inherited from different context when using different core versions. The actual class that is inherited depends on which core version (Core.Tech.BL.Core.UDF) is referenced by the application.
	/// </para>
	/// </summary>
	[ClassId("A43DB529-C422-4316-BC0D-2A9323BB2B84")]
	public class AccountUDF : EntityUDF<Account, long>
	{

	    #region Constructors

	    /// <summary>
	    /// All user-defined field behaviour comes from the base class.
	    /// </summary>
	    public AccountUDF()
	    { }

	    #endregion
	}
}
