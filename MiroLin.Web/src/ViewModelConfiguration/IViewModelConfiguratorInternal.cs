/*
 * Internal IViewModelConfigurator that also accepts a ComplexTypeViewModelConfiguration and lists
 * the complex types to retain.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.Web.ViewModelConfiguration
{
	internal interface IViewModelConfiguratorInternal : IViewModelConfigurator
	{
		IList<Type> GetComplexTypesToRetain();
		void SetModelConfiguration(ComplexTypeViewModelConfiguration configuration);
	}
}
