/*
 * Action selector that accepts a method only when the method's own ValidationScopeAttribute has
 * this scope and its name equals the route action. It then decides by matching the method's
 * parameter names, and their types' property names, against the posted form keys. This lets
 * same-named actions be told apart by what the request carries.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;

namespace MiroLin.Web.ActionFilters
{
	public sealed class ValidationScopeAttribute : ActionMethodSelectorAttribute
	{
	    public ValidationScope ActionScope { get; }

		private ValidationScopeAttribute()
		{
		}

		public ValidationScopeAttribute( ValidationScope scope )
		{
			ActionScope = scope;
		}

		public override bool IsValidForRequest( ControllerContext controllerContext, MethodInfo methodInfo )
		{
			if( controllerContext == null ) throw new ArgumentNullException( "controllerContext" );
			if( methodInfo == null ) throw new ArgumentNullException( "methodInfo" );

			var scopeAttr = methodInfo.GetCustomAttribute<ValidationScopeAttribute>();
			if( scopeAttr == null || scopeAttr.ActionScope != ActionScope )
			{
				return false;
			}

			if( !string.Equals( controllerContext.RouteData.Values[ "action" ].ToString(), methodInfo.Name, StringComparison.OrdinalIgnoreCase ) )
			{
				return false;
			}

			//gather data from the URL and the METHOD to match method<->urlData
			int index = controllerContext.RouteData.Values.Keys.ToList().IndexOf( "action" );
			var afterAction = controllerContext.RouteData.Values.ElementAtOrDefault( index + 1 ).Key;
			var requestPars = methodInfo.GetParameters();
			var methodParams = requestPars.Select( p => p.Name ).ToArray();

			var request = ( (HttpContextWrapper)controllerContext.RequestContext.HttpContext ).Request;
			var unvaliditatedform = request.Unvalidated.Form.Keys.OfType<string>().ToArray();
			var hasUnvalidatedForms = unvaliditatedform.Length > 0;
			var validatedform = request.Form.Keys.OfType<string>().ToArray();
			// True when there is one parameter named like the route key after action, e.g. route
			// keys controller, action, id with Edit(id).
			var idIsInTheURL = afterAction != null && methodParams.Length == 1 && methodParams.Contains( afterAction );

			// An id in the URL selects the method when there are no form keys, or when the
			// validated form is empty.
			if( ( !hasUnvalidatedForms || validatedform.Length > 0 == false ) && idIsInTheURL )
			{
				return true;
			}

			if( requestPars.Length == 0 && validatedform.Any() )
			{
				return false;
			}

			var mReqDifference = methodParams;
			if( hasUnvalidatedForms )
			{
				// Form keys are compared with parameter names case-sensitively; when every
				// parameter is found in the form, the method is selected.
				var formMatched = unvaliditatedform.Intersect( methodParams ).Count();
				if( formMatched > 0 )
				{
					if( formMatched == requestPars.Length )
					{
						return true;
					}
					mReqDifference = methodParams.Except( unvaliditatedform ).ToArray();
					if( mReqDifference.Length == 0 )
					{
						return false;
					}
				}
			}

			var typeProperties = requestPars.Where( p => mReqDifference.Contains( p.Name ) ).Select( mp => mp.ParameterType.GetProperties() );

			// Each remaining parameter's type must consume some form keys by property name, e.g.
			// Name and Price against a type having both; a type that consumes none decides the
			// result.
			foreach( var props in typeProperties )
			{
				var lastValidatedform =
					validatedform.Except( props.Select( p => p.Name ) )
						.ToArray();

				if( lastValidatedform.Length == validatedform.Length )
				{
					return idIsInTheURL && !validatedform.Any( k => k.Contains( '.' ) );
				}

				validatedform = lastValidatedform;
			}
			return true;
		}
	}
}
