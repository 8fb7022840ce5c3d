using MiroLin.Tech.BL.FullText;


namespace BRADEREX.Reconciliation.BL.Rules
{
	/// <summary>
	/// Класс для настройки полей, подлежащих индексации, 
	/// для поиска FullText
	/// </summary>
	public class RcnRuleFTFields : FullTextFieldsContainer<RcnRule>
	{
	}
}
