/*
 * Gives the wrapped context an ISession object that carries only the System.Web session id passed
 * to the constructor. No session values are read from System.Web or copied into it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace MiroLin.Web.HttpContextStandart
{
	public class NextFakeSession : ISession
	{
		public NextFakeSession(string sessionId)
		{
			Id = sessionId;
		}

		public string Id { get; }

		public IEnumerable<string> Keys => throw new NotImplementedException();
		public bool IsAvailable => throw new NotImplementedException();

		public void Clear()
		{
			throw new NotImplementedException();
		}

		public Task CommitAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			throw new NotImplementedException();
		}

		public Task LoadAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			throw new NotImplementedException();
		}

		public void Remove(string key)
		{
			throw new NotImplementedException();
		}

		public void Set(string key, byte[] value)
		{
			throw new NotImplementedException();
		}

		public bool TryGetValue(string key, out byte[] value)
		{
			throw new NotImplementedException();
		}
	}
}
