/*
 * Holds a keyed set of log properties in a concurrent dictionary and counts each change in
 * DataVer. The log4net subclasses copy the whole set into the logical thread context when
 * BindToContext is called, and the session and request subclasses add only their marker
 * interfaces.
 */
using System.Collections.Concurrent;
using log4net;
using log4net.Core;
using log4net.Util;

namespace MiroLin.BL.Logging
{
	[System.Serializable]
	public abstract class LogContextApp : ILogContextApp
	{
		public const string USER = "user";
		public const string CATEGORY = "category";
		public const string STATUS = "status";
		public const string IP = "ip";
		public const string HOST = "host";
		public const string TENANT = "tenant";
		public const string REQUEST_ID = "requestid";
		public const string DURATION = "duration";
		public const string URL = "url";
		public const string REQUEST_PARAMS = "request_params";
		public const string STACK_TRACE = "stack_trace";
		public const string EXCEPTION_MESSAGE = "exception_message";
		public const string ACTION_TYPE = "action_type";
		public const string ADDITIONAL_DATA = "additional_data";

		public object this[string key]
		{
			get
			{
				// A missing key leaves val at its default, so the getter returns null.
				_data.TryGetValue(key, out var val);
				return val;
			}
			set
			{
				if (_data.ContainsKey(key))
				{
					_data[key] = value;
				}
				else
				{
					_data.AddOrUpdate(key, value, (_, __) => value);
				}
				// DataVer rises on every set, even when the value is unchanged, so a caller can
				// compare versions to see whether the set changed.
				lock (_data)
				{
					DataVer++;
				}
			}
		}

		public void Clear()
		{
			_data.Clear();
			lock (_data)
			{
				DataVer++;
			}
		}

		public int DataVer { get; private set; }

		protected readonly ConcurrentDictionary<string, object> _data = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
		public abstract void BindToContext();
	}

	[System.Serializable]
	public class LogContextAppLog4net : LogContextApp
	{
		private readonly object _lock = new object();

		public override void BindToContext()
		{
			lock (_lock)
			{
				// Clearing first means properties from an earlier bind that are no longer in _data
				// do not linger in the context.
				LogicalThreadContext.Properties.Clear();
				foreach (var entry in _data)
				{
					LogicalThreadContext.Properties[entry.Key] = entry.Value;
				}
			}
		}
	}

	[System.Serializable]
	public class LogContextAppSesLog4net : LogContextAppLog4net, ILogContextAppSes
	{

	}

	[System.Serializable]
	public class LogContextAppReqLog4net : LogContextAppLog4net, ILogContextAppReq
	{
	}
}
