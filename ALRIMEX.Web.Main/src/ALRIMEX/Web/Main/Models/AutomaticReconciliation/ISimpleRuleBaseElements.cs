/*
 * Holds a property path per entity, a flag for the first entity and a script.
 */
namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	public interface ISimpleRuleBaseElements
	{
		bool IsEnt1 { get; set; }

		string Ent1PropertyPath { get; set; }

		string Ent2PropertyPath { get; set; }

		string Script { get; set; }
	}
}
