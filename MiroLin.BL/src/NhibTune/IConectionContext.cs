/*
 * Holds the current connection code and resolves connection strings, either for that code or for a
 * given one.
 */
namespace MiroLin.BL.NhibTune
{
	public interface IConectionContext
	{
		string ConnectionCode { get; set; }
		string GetConnectionString();
		string GetConnectionString(string connectionCode);
	}
}
