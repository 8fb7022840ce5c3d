using MiroLin.BL.Localization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;

namespace ALRIMEX.Host.BatchTasks
{
	[GeneratedCode("ResXResourceManager", "1.0.0.0"), DebuggerNonUserCode()]
	public class SR
	{
		[GeneratedCode("ResXResourceManager", "1.0.0.0")]
		public class Keys_SR
		{
			public const string BatchTasksStarted = "BatchTasksStarted";

			public const string BatchTasksStoped = "BatchTasksStoped";

			public const string CoreInited = "CoreInited";

			public const string DateMessage = "DateMessage";

			public const string Error = "Error";

			public const string FailStartWcfService = "FailStartWcfService";

			public const string FailStopWcfService = "FailStopWcfService";

			public const string LoadConfig = "LoadConfig";

			public const string NoWcfServicesToStart = "NoWcfServicesToStart";

			public const string PressAnyKey = "PressAnyKey";

			public const string ServiceHasntStarted = "ServiceHasntStarted";

			public const string ServiceStartedSuccessefull = "ServiceStartedSuccessefull";

			public const string StartingQuartz = "StartingQuartz";

			public const string StartInteractively = "StartInteractively";

			public const string WinServiceStarted = "WinServiceStarted";

			public const string WinServiceStopped = "WinServiceStopped";

			public const string WorkgroupIsNotFound = "WorkgroupIsNotFound";

			public static ResourceManager resourceManager = new ResourceManager("ALRIMEX.Host.BatchTasks.SR.srt", typeof(SR).Assembly);

			public static string GetString(string key)
			{
				if (LocalizationHelper.DisplayLocalizationConst() != 0)
				{
					return "l:" + key;
				}
				return resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo);
			}

			public static string GetString(string key, object[] args)
			{
				if (LocalizationHelper.DisplayLocalizationConst() != 0)
				{
					return "l:" + key;
				}
				return string.Format(resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo), args);
			}
		}

		public static string BatchTasksStarted => Keys_SR.GetString("BatchTasksStarted");

		public static string BatchTasksStoped => Keys_SR.GetString("BatchTasksStoped");

		public static string CoreInited => Keys_SR.GetString("CoreInited");

		public static string DateMessage => Keys_SR.GetString("DateMessage");

		public static string Error => Keys_SR.GetString("Error");

		public static string FailStartWcfService => Keys_SR.GetString("FailStartWcfService");

		public static string FailStopWcfService => Keys_SR.GetString("FailStopWcfService");

		public static string LoadConfig => Keys_SR.GetString("LoadConfig");

		public static string NoWcfServicesToStart => Keys_SR.GetString("NoWcfServicesToStart");

		public static string PressAnyKey => Keys_SR.GetString("PressAnyKey");

		public static string ServiceHasntStarted => Keys_SR.GetString("ServiceHasntStarted");

		public static string ServiceStartedSuccessefull => Keys_SR.GetString("ServiceStartedSuccessefull");

		public static string StartingQuartz => Keys_SR.GetString("StartingQuartz");

		public static string StartInteractively => Keys_SR.GetString("StartInteractively");

		public static string WinServiceStarted => Keys_SR.GetString("WinServiceStarted");

		public static string WinServiceStopped => Keys_SR.GetString("WinServiceStopped");

		public static string WorkgroupIsNotFound => Keys_SR.GetString("WorkgroupIsNotFound");

		internal SR()
		{
		}
	}
}
