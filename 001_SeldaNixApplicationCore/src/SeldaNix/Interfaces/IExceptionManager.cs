/*
 * Contract for a disposable crash handler: a crash count, an async switch for reporting, and
 * separate handlers by exception source.
 */
using System;
using System.Threading.Tasks;

namespace SeldaNix.Interfaces
{
	public interface IExceptionManager : IDisposable
	{
		int CrashesCount { get; }

		Task EnableCrashReportingAsync(bool enable);
		void HandleGenericException(Exception ex);
		void HandleNativeException(Exception ex);
		void HandleJavascriptException(Exception ex);
	}
}
