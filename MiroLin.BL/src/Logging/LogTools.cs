/*
 * Static shortcuts for getting Castle loggers. Most use the factory registered in IocContainer;
 * one path builds a log4net factory directly, and one wraps a dynamic object.
 */
using MiroLin.BL;
using System;
using System.Diagnostics;
using System.Reflection;
using Castle.Core.Logging;

namespace MiroLin.BL.Logging
{
  public static class LogTools
	{
		public static ILogger GetLogger(Type tp)
		{
			return IocContainer.Get<ILoggerFactory>().Create(tp);
		}

		public static ILogger GetLogger(string name)
		{
			return IocContainer.Get<ILoggerFactory>().Create(name);
		}

		public static ILogger GetLog4NetLoggerNoIoC(Type tp)
		{
			// The environment is set up before the factory is built, and the factory is disposed
			// once the logger has been created.
			Log4NetFactoryEx.InitEnv();
			ILogger res;
			using (var f = new Log4NetFactoryEx())
			{
				res = f.CreateNoIoC(tp);
			}
			return res;
		}

		public static ILogger GetXCSLogger(string loggerName, dynamic xcsLog4netLogger)
		{
			// A null source object gives null rather than a wrapper.
			return xcsLog4netLogger == null ? null : new XCSLogger(loggerName, xcsLog4netLogger);
		}

		public static ILogger GetCurrentClassLogger()
		{
			// Frame 1 is the method that called GetCurrentClassLogger, so the logger is named
			// after the caller's declaring type; each missing piece throws BLException.
			var fr = new StackFrame(1);
			if (fr.GetMethod() == null) throw new BLException("frame.GetMethod() is null");
			if (fr.GetMethod().DeclaringType == null) throw new BLException(fr.GetMethod().Name + " frame.GetMethod().DeclaringType is null");
			if (fr.GetMethod().DeclaringType.FullName == null) throw new BLException("frame.GetMethod().DeclaringType.FullName is null");

			return GetLogger(fr.GetMethod().DeclaringType);
		}
	}

}
