using System;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Dispose pattern base with no finalizer; subclasses release managed state in DisposeManaged.
	/// </summary>
	public abstract class DisposableBase : IDisposable
	{
		/// <summary>
		///     Track whether Dispose has been called.
		/// </summary>
		private bool _disposed;

		/// <summary>
		///     Implementation of Dispose pattern.
		/// </summary>
		/// <param name="disposing">Indicates whether performing disposing of managed resources or not.
		/// </param>
		protected void Dispose(bool disposing)
		{
			// Repeated Dispose calls do nothing after the first.
			if (_disposed) return;

			if (disposing)
			{
                DisposeManaged();
			}

			// The object is marked disposed even if disposing is false.
			_disposed = true;
		}

		/// <summary>
		///		Dispose managed resources
		/// </summary>
		protected virtual void DisposeManaged()
		{
        }

		/// <summary>
		///     Disposes of the resource.  If the resource needs to be finalized and Dispose is 
		///     called after Finalize has been called, Dispose will request resource is re-registered 
		///     for finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Has no effect unless a subclass adds a finalizer.
			GC.SuppressFinalize(this);
		}
	}
}
