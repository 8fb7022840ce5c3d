/*
 * Declares a public, non-generic class with no members, so its instances carry no state and offer
 * only what object itself provides.
 */
using System.Linq.Expressions;


using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

using MiroLin.Tech.BL;
using Castle.Windsor;


namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class BaseRknResultStatsFilterGridModel
	{

	}
}
