/*
 * Catches unhandled exceptions from the app domain, unobserved tasks and the WPF dispatcher, logs
 * them, and records crashes in a named event shared by processes that open the same name. The
 * first manager to run creates the event in the signaled state. A terminating domain exception or
 * an unhandled dispatcher exception resets it. ShouldContinue later reads that state: a reset
 * event means a crash, so it sets the event again and asks for a restart. A still-signaled or
 * missing event closes the detector through the supplied action.
 */
using SeldaNix.Logging.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace SeldaNix.Detector
{
	internal class DetectorExceptionManager
	{
		/// <summary>
		/// Processes meet on this name: the constructor opens or creates the event, and
		/// ShouldContinue opens it again by the same name.
		/// </summary>
		public const string CrashingEventWaitHandleName = "7A48CFB7-54BE-4423-87F9-D2457A5F1BB7";
		private readonly Action closeDetectorAction;
		private readonly ILogger logger;
		private readonly string role;
		private EventWaitHandle CrashingEventWaitHandle
		{
			get;
			set;
		}
		public void CloseDetector()
		{
			closeDetectorAction?.Invoke();
		}
		/// <summary>
		/// All four arguments are required, and a null one throws ArgumentNullException before any
		/// state is set. Handlers are attached to the given domain, TaskScheduler and
		/// Application.Current, so Application.Current must already exist.
		/// </summary>
		public DetectorExceptionManager(string role, ILogger logger, Action closeAction, AppDomain domain)
		{
			if (role == null)
			{
				throw new ArgumentNullException(nameof(role));
			}
			if (closeAction == null)
			{
				throw new ArgumentNullException(nameof(closeAction));
			}
			if (logger == null)
			{
				throw new ArgumentNullException(nameof(logger));
			}
			if (domain == null)
			{
				throw new ArgumentNullException(nameof(domain));
			}
			this.logger = logger;
			this.role = role;
			closeDetectorAction = closeAction;
			if (CrashingEventWaitHandle == null)
			{
				// An existing event is reused as it is, keeping any crash state left by an earlier
				// process. Only a newly created event is set, which marks that no crash has
				// happened yet.
				if (EventWaitHandle.TryOpenExisting(CrashingEventWaitHandleName, out EventWaitHandle handle))
				{
					CrashingEventWaitHandle = handle;
					this.logger.Info("CrashingEventWaitHandle found for role " + this.role);
				}
				else
				{
					CrashingEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, CrashingEventWaitHandleName);
					CrashingEventWaitHandle.Set();
					this.logger.Info("CrashingEventWaitHandle created for role " + this.role);
				}
			}
			domain.UnhandledException += UnhandledException;
			TaskScheduler.UnobservedTaskException += UnhandledException;
			Application.Current.DispatcherUnhandledException += UnhandledException;
		}
		private void ResetEventWaitHandle()
		{
			if (CrashingEventWaitHandle != null)
			{
				CrashingEventWaitHandle.Reset();
			}
		}
		/// <summary>
		/// One handler serves all three sources. It tells them apart by the runtime type of the
		/// event arguments and logs any other type by name only.
		/// </summary>
		public void UnhandledException(object sender, EventArgs e)
		{
			if (e is UnobservedTaskExceptionEventArgs)
			{
				UnobservedTaskExceptionEventArgs pe = e as UnobservedTaskExceptionEventArgs;
				// Marking the exception observed keeps it from escalating, so the log line below
				// always shows Observed: True.
				pe.SetObserved();
				logger?.Error(string.Format("Unhandled Task Exception thrown in {0}{1}Message:{2}{3}Observed:{4}{5}Inner exception message:{6}", new object[]
				{
					role,
					Environment.NewLine,
					pe.Exception?.Message,
					Environment.NewLine,
					pe.Observed,
					Environment.NewLine,
					pe?.Exception?.InnerException
				}));
				return;
			}
			if (e is UnhandledExceptionEventArgs)
			{
				UnhandledExceptionEventArgs ca = e as UnhandledExceptionEventArgs;
				// Only a terminating exception is recorded as a crash; non-terminating ones are
				// just logged.
				if (ca.IsTerminating)
				{
					ResetEventWaitHandle();
				}
				logger?.Error(string.Format("Unhandled Exception thrown in {0}{1}Exception object:{2}{3}Message:{4}{5}Terminating:{6}", new object[]
				{
					role,
					Environment.NewLine,
					ca.ExceptionObject,
					Environment.NewLine,
					(ca.ExceptionObject as Exception)?.Message,
					Environment.NewLine,
					ca.IsTerminating
				}));
				return;
			}
			if (e is DispatcherUnhandledExceptionEventArgs)
			{
				DispatcherUnhandledExceptionEventArgs de = e as DispatcherUnhandledExceptionEventArgs;
				// An exception not yet handled is recorded as a crash and then marked handled, so
				// the dispatcher keeps running instead of ending the app.
				if (!de.Handled)
				{
					ResetEventWaitHandle();
					de.Handled = true;
				}
				logger?.Error(string.Format("Unhandled Dispatcher Exception thrown in {0}{1}Message:{2}", role, Environment.NewLine, de.Exception));
				return;
			}
			logger?.Error(string.Format("Not handled exception from {0} of type {1}", sender, e.GetType().Name));
		}
		/// <summary>
		/// Decides whether a crashed detector should be restarted. If the event can be opened and
		/// is not signaled, a crash has reset it, so it is set again and true is returned; a later
		/// call with no new crash then finds it signaled. A signaled event, or one that cannot be
		/// opened, means a normal stop: the close action runs and false is returned.
		/// </summary>
		public bool ShouldContinue()
		{
			bool shouldContinue = false;
			if (EventWaitHandle.TryOpenExisting(CrashingEventWaitHandleName, out EventWaitHandle eventWaitHandle) && eventWaitHandle != null)
			{
				// A zero timeout only tests the state, without blocking.
				bool wasSignaledBefore = eventWaitHandle.WaitOne(0);
				if (!wasSignaledBefore)
				{
					eventWaitHandle.Set();
				}
				shouldContinue = !wasSignaledBefore;
			}
			if (!shouldContinue)
			{
				logger.Info("Detector " + role + " has been stopped and won`t be restarted");
				closeDetectorAction?.Invoke();
				return false;
			}
			logger.Info(role + " Detector crashed and will be restarted");
			return true;
		}
	}
}
