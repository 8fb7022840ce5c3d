/*
 * Builds a service's display name and description, adding the /name switch value in parentheses so
 * instances of one service can be told apart. With name "MySvc" and "/name:East" the result is
 * "MySvc (East)"; the switch text keeps its case. Both properties use the service name and re-read
 * the switch each time.
 */
namespace MiroLin.Tools.WinServiceHostTools
{
	public class ServiceControlHelper
	{
        public ServiceControlHelper(string serviceControlName, string serviceControlDesc)
		{
			ServiceControlName = serviceControlName;
			ServiceControlDesc = serviceControlDesc;
		}

		private string ServiceControlName { get; }
		private string ServiceControlDesc { get; }

		public string InstanceName
		{
			get
			{
				string instName = AppConfigHelper.SpecificServiceName;
				if (!string.IsNullOrEmpty(instName))
					return ServiceControlName + " (" + instName + ")";

				return ServiceControlName;
			}
		}
		public string InstanceDesc
		{
			get
			{
				string instDesc = AppConfigHelper.SpecificServiceName;
				if (!string.IsNullOrEmpty(instDesc))
					return ServiceControlDesc + " (" + instDesc + ")";

				return ServiceControlDesc;
			}
		}
	}
}
