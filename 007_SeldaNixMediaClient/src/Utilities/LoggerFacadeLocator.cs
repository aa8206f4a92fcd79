/*
 * Keeps one static logger facade behind a weak reference and hands out loggers from it. Callers
 * must set the facade first; each logger getter re-reads the reference and throws
 * InvalidOperationException if it was never set, was cleared or was collected. Lazy variants wrap
 * the facade in a LazyLogger rather than asking it for a logger at once.
 */
using System;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Utilities
{
	public static class LoggerFacadeLocator
	{
		/// <summary>
		/// Being weak, this does not keep the facade alive, so the caller must hold it or getters
		/// start throwing after collection.
		/// </summary>
		private static WeakReference<ILoggerFacade> loggerFacadeWeakReference;

		public static bool IsLoggerFacadeSet()
		{
			var loggerFacade = GetLoggerFacade();
			return loggerFacade != null;
		}

		/// <summary>
		/// Null returns false and keeps any earlier facade; a non-null facade replaces it.
		/// </summary>
		public static bool SetLoggerFacade(ILoggerFacade loggerFacade)
		{
			if (loggerFacade == null)
			{
				return false;
			}

			loggerFacadeWeakReference = new WeakReference<ILoggerFacade>(loggerFacade);

			return true;
		}

		public static void ClearLoggerFacade()
		{
			loggerFacadeWeakReference = null;
		}

		public static ILogger GetLogger()
		{
			var loggerFacade = GetLoggerFacade();
			if (loggerFacade == null)
			{
				throw new InvalidOperationException("Logger facade is not set");
			}

			return loggerFacade.GetLogger();
		}

		public static ILogger GetLazyLogger()
		{
			var loggerFacade = GetLoggerFacade();
			if (loggerFacade == null)
			{
				throw new InvalidOperationException("Logger facade is not set");
			}

			return new LazyLogger(loggerFacade);
		}

		public static ILogger GetLogger(string name)
		{
			var loggerFacade = GetLoggerFacade();
			if (loggerFacade == null)
			{
				throw new InvalidOperationException("Logger facade is not set");
			}

			return loggerFacade.GetLogger(name);
		}

		public static ILogger GetLazyLogger(string name)
		{
			var loggerFacade = GetLoggerFacade();
			if (loggerFacade == null)
			{
				throw new InvalidOperationException("Logger facade is not set");
			}

			return new LazyLogger(name, loggerFacade);
		}

		private static ILoggerFacade GetLoggerFacade()
		{
			if (loggerFacadeWeakReference == null)
			{
				return null;
			}

			ILoggerFacade loggerFacade;
			// Fails once the facade is garbage-collected, which then looks like never set.
			if (!loggerFacadeWeakReference.TryGetTarget(out loggerFacade))
			{
				return null;
			}

			return loggerFacade;
		}
	}

}
