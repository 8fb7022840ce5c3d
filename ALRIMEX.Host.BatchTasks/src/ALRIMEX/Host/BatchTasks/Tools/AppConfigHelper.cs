/*
 * Hides the base event source name with this service's instance name, or "Default instance" when
 * reading that name throws.
 */
using MiroLin.Tools.WinServiceHostTools;
using System;

namespace ALRIMEX.Host.BatchTasks.Tools
{
	public class AppConfigHelper : MiroLin.Tools.WinServiceHostTools.AppConfigHelper
	{
		private const string DEFAULT_SOURCE = "Default instance";

		public new static string WinServiceEventSource
		{
			get
			{
				try
				{
					return global::Host.BatchTasks.ServiceControlHelper.InstanceName;
				}
				catch (Exception)
				{
					return DEFAULT_SOURCE;
				}
			}
		}
	}
}
