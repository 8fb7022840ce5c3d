/*
 * Records which controller actions carry functional-right marking and reports those that no
 * FluentSecurity policy covers. AddFRMethods fills one static list with unique action/controller
 * pairs taken from reflected methods. GetUnsecuredFrMethods must run after at least one
 * AddFRMethods call that received a non-null sequence; otherwise it returns a notice string
 * instead of a report. Each report is also kept in UnsecuredMethods.
 */
using FluentSecurity;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.Web.FunctionalRights
{
	public static class FRSecurityRightsHelper
	{
		private struct FREnt
		{
			public string ActionName { get; }
			public string ControllerName { get; }

			public FREnt(string actionName, string controllerName)
			{
				ActionName = actionName;
				ControllerName = controllerName;
			}
		}

		private static IList<FREnt> _fRMethods;

		public static void AddFRMethods(IEnumerable<MethodInfo> methods)
		{
			if (methods == null)
				return;

			if(_fRMethods == null)
				_fRMethods = new List<FREnt>();

			foreach (var method in methods)
			{
				if (method.DeclaringType == null || method.DeclaringType.FullName == null)
					continue;

				// The controller name is the declaring type's full name up to the first backtick,
				// so a generic type such as "Ns.Ctrl`1" is stored as "Ns.Ctrl".
				var tuple = new FREnt(method.Name, method.DeclaringType.FullName.Split('`')[0]);

				if (!String.IsNullOrEmpty(tuple.ActionName) && !String.IsNullOrEmpty(tuple.ControllerName) && !_fRMethods.Contains(tuple))
				{
					_fRMethods.Add(tuple);
				}
			}
		}

		public static string UnsecuredMethods { get; set; } 

		public static string GetUnsecuredFrMethods()
		{
			var sb = PooledStringBuilder.Get(512);

			var config = SecurityConfiguration.Current;

			if (_fRMethods == null)
				return "Collect methods with FRSecurity attribute first";

			foreach (var fRMethod in _fRMethods)
			{
				// An action counts as covered when some policy has the same action name and its
				// controller name contains the stored name as a substring. Each uncovered pair
				// adds a line such as "Ns.Ctrl > Index".
				if (!config.PolicyContainers.Any(p => p.Value.ActionName == fRMethod.ActionName &&
				                                      p.Value.ControllerName.Contains(fRMethod.ControllerName)))
				{
					sb.Append(fRMethod.ControllerName).Append(" > ").Append(fRMethod.ActionName).Append(Environment.NewLine);
				}
			}

			UnsecuredMethods = sb.GetStringAndRelease();

			return UnsecuredMethods;
		}
	}
}
