using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;

namespace MiroLin.Web.ViewModels
{
	/// <summary>A view model of the business entity T.</summary>
	public interface IViewModel<out T> : IViewModel { }

	/// <summary>The deactivation form of a main entity.</summary>
	public interface IDeactivationMainViewModel<TEntity> : IVMwithExtenders<TEntity>, IViewModel<TEntity>, IEntityActivableModel, IDeactivationInit, IDeactivationUdf { }

	/// <summary>The deactivation form of an extender of TVM2Extend, drawn on TVM2Extend's form in place of the extender.</summary>
	public interface IDeactivationExtenderViewModel<TVM2Extend, TEntity> : IVMExtender<TVM2Extend, TEntity>, IViewModel<TEntity>, IEntityActivableModel, IDeactivationInit, ICustomExtender<TVM2Extend> { }

	/// <summary>The configurator of the deactivation form TDeactivationViewModel.</summary>
	public interface IDeactivationMainViewModelConfigurator<TDeactivationViewModel> : IViewModelConfigurator { }
}

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>A view model of an extender (TExtender) of the view model TVMEntityToExtend.</summary>
	public interface IVMExtender<TVMEntityToExtend, TExtender> { TVMEntityToExtend Master { get; set; } }

	/// <summary>A view model of T shown with its extenders.</summary>
	public interface IVMwithExtenders<out T> { }
}
