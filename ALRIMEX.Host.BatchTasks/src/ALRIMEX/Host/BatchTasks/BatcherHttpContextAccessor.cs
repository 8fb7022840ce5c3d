/*
 * Reports no HTTP context: reading always yields null, and setting one throws.
 */
using Microsoft.AspNetCore.Http;
using System;

namespace ALRIMEX.Host.BatchTasks
{
	public class BatcherHttpContextAccessor : IHttpContextAccessor
	{
		public HttpContext HttpContext { get => null;
			set => throw new NotImplementedException();
		}
	}
}
