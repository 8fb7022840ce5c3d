/*
 * Pairs an entity with an integer token; the generic form uses new to give Ent the type TEnt.
 */
namespace MiroLin.BL.Security
{
	#region SBy

	public interface ISByActual {
		object Ent { get;set;}
		int SByToken { get;set;}
	}

	public interface ISByActual<TEnt>: ISByActual where TEnt : IEntity {
		new TEnt Ent { get;set;}
	}
	#endregion SBy
}
