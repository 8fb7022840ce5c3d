/*
 * Adds a TheSameAsPolicy for the action chosen by the expression to a policy container and returns
 * the container for chaining, rejecting a null container.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using FluentSecurity.Configuration;
using JetBrains.Annotations;

namespace MiroLin.Web.FunctionalRights
{
	public static class TheSameAsPolicyExtensions
	{
		/// <summary>
		/// For example [TheSameAs<AddressController>(x => x.Save(null))] 
		/// For example policyContainer.TheSameAs< ContactController>(x => x.Save(null)); 
		/// </summary>
		/// <typeparam name="TController"></typeparam>
		/// <param name="policyContainer"></param>
		/// <param name="propertyExpression"></param>
		/// <returns></returns>
		public static IPolicyContainerConfiguration TheSameAs<TController>(this IPolicyContainerConfiguration policyContainer, Expression<Func<TController, object>> propertyExpression)
			where TController : Controller
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			policyContainer.AddPolicy(new TheSameAsPolicy<TController>(propertyExpression));
			return policyContainer;
		}
	}
}
