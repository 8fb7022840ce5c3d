/*
 * Binds a card model to LogViewModelConfigurator through the generic base, adding no members.
 */
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Models.Log
{
	public class LogCardModel : ConfiguredCardModel<LogViewModelConfigurator>
	{
	}
}
