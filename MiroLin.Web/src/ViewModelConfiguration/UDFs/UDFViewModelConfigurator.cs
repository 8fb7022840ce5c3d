using System;
using System.Linq.Expressions;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.Models;

namespace MiroLin.Web.ViewModelConfiguration.UDFs
{
	/// <summary>
	///   Provides a view model configurator to configure <see cref="UDFViewModel{TDataType,TOwner,TOwnerId}" />.
	/// </summary>
	/// <typeparam name="TId">
	///   Type of the <see cref="Entity{TId}.Id" /> property of the domain entity.
	/// </typeparam>
	/// <typeparam name="TDef">
	///   Type of the UDF definition.
	/// </typeparam>
	/// <typeparam name="TOwner">
	///   <see cref="Entity" /> type that owns the UDFs the view model is modeling.
	/// </typeparam>
	/// <typeparam name="TOwnerId">
	///   Identifier type of the owner.
	/// </typeparam>
	/// <typeparam name="TDataType">
	///   Data type of the <see cref="UDFViewModel{TDataType,TOwner,TOwnerId}.Value" /> property.
	/// </typeparam>
	internal class UDFViewModelConfigurator<TDataType, TId, TDef, TOwner, TOwnerId>
		: VMConfigurator<UDFViewModel<TDataType, TOwner, TOwnerId>, TId>
		where TId : UdfId<TDef, TOwner>, IEquatable<TId>
		where TDef : IUDFDef
		where TOwner : IEntity<TOwnerId>
	{
		/// <summary>
		/// Filled on first read of UDFvmVariableParameters and reused afterwards; stays null, and
		/// is cast again on each read, while ViewModelParameters is not a
		/// UDFViewModelVariationParameters.
		/// </summary>
		private UDFViewModelVariationParameters _udfvmVariableParameters;

		/// <summary>
		///   Gets the UDF view model variable parameters. If undefined, get viewModel parameters.
		/// </summary>
		/// <value>
		///   The udf view model variable parameters.
		/// </value>
		public UDFViewModelVariationParameters UDFvmVariableParameters =>
			_udfvmVariableParameters
				?? (_udfvmVariableParameters = ViewModelParameters as UDFViewModelVariationParameters);

		/// <summary>
		///   Determines whether the specified view model variation parameters are the same as the ones
		///   that were used to configure the current VMConfigurator.
		/// </summary>
		/// <param name="vmvParams">The view model variation parameters.</param>
		/// <returns>
		///   <c>true</c> if the specified view model variation parameters are the same; otherwise, <c>false</c>
		///   .
		/// </returns>
		protected override bool IsVmVariationParamsTheSame(BaseViewModelVariationParameters vmvParams)
		{
			// Both casts throw InvalidCastException when either argument is a different parameters
			// type; the comparison then uses the overloaded == of UDFViewModelVariationParameters
			// rather than reference equality.
			return (UDFViewModelVariationParameters)ViewModelParameters == (UDFViewModelVariationParameters)vmvParams;
		}

		/// <summary>
		///   Initializes the custom display, which contains manual-mode configurations for each property
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			// The base configuration runs first, so the definitions below are applied after it.
			base.InitializeCustomDisplay();
			// Id, like every identifying field below, is posted back through a hidden input so the
			// UDF can be matched on save without being shown to the user.
			this.Define(e => e.Id).SetHiddenInput().SetEditable(true);
			this.Define(e => e.DefId).SetHiddenInput().SetEditable(true);
			this.Define(e => e.OwnrId).SetHiddenInput().SetEditable(true);
			this.Define(e => e.Code).SetHiddenInput().SetEditable(true);
			this.Define(e => e.DataType).SetHiddenInput().SetEditable(true);
			this.Define(e => e.Length).SetHiddenInput().SetEditable(true);
			this.Define(e => e.Decimals).SetHiddenInput().SetEditable(true);
			// Value is configured only through the delegate; when SetValueProperties is null the
			// Value property keeps the base configuration. Reading UDFvmVariableParameters throws
			// NullReferenceException if the parameters are not UDF parameters.
			UDFvmVariableParameters.SetValueProperties?.Invoke(this.Define(e => e.Value));
		}
	}
}
