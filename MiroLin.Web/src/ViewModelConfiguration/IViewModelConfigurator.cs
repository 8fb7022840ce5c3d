/*
 * A disposable configurator that takes variation parameters and has an Apply step.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration
{
	public interface IViewModelConfigurator : IDisposable
	{
		void SetViewModelVariationParameters( BaseViewModelVariationParameters parameters );
		void Apply();
	}
}
