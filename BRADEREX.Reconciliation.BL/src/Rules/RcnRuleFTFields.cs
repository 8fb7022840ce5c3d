using MiroLin.Tech.BL.FullText;


namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Класс для настройки полей, подлежащих индексации, 
	/// для поиска FullText
	/// </summary>
	public class RcnRuleFTFields : FullTextFieldsContainer<RcnRule>
	{
	}
}
