/*
 * Returns a Castle logger for a given type and can be disposed.
 */
using System;
using Castle.Core.Logging;

namespace MiroLin.BL.Logging
{
	public interface ILogHelper : IDisposable
	{
		ILogger Log(Type type);
	}
}
