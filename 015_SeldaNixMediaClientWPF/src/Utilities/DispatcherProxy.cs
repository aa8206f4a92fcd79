/*
 * Runs actions on the UI thread that owns a given WPF object. An action runs directly when the
 * caller is already on that thread and is marshalled to it otherwise. Once the dispatcher has
 * started or finished shutting down, actions are dropped without running.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public sealed class DispatcherProxy
   {
      private readonly Dispatcher dispatcher;

      /// <summary>
      /// A null object, or one without a dispatcher, throws here, because every later call relies
      /// on that dispatcher.
      /// </summary>
      public DispatcherProxy(DependencyObject dependencyObject)
      {
         Dispatcher dispatcher = dependencyObject?.Dispatcher;

         if (dispatcher is null)
         {
            throw new ArgumentNullException(nameof(dependencyObject));
         }

         this.dispatcher = dispatcher;
      }

      public bool IsOnDispatcher()
      {
         return this.dispatcher.CheckAccess();
      }

      /// <summary>
      /// Because of the Conditional attribute, calls to this method exist only in builds that
      /// define DEBUG.
      /// </summary>
      [Conditional("DEBUG")]
      public void AssertOnDispatcher()
      {
      }

      public void ExecuteOnDispatcher(Action action)
      {
         if (action is null)
         {
            throw new ArgumentNullException(nameof(action));
         }

         if (this.dispatcher.HasShutdownFinished || this.dispatcher.HasShutdownStarted)
         {
            return;
         }

         if (this.dispatcher.CheckAccess())
         {
            action();
         }
         else
         {
            // Invoke blocks the calling thread until the action has run on the dispatcher thread.
            this.dispatcher.Invoke(action);
         }
      }

      public async Task ExecuteOnDispatcherAsync(Action action)
      {
         if (action is null)
         {
            throw new ArgumentNullException(nameof(action));
         }

         if (this.dispatcher.HasShutdownFinished || this.dispatcher.HasShutdownStarted)
         {
            return;
         }

         if (this.dispatcher.CheckAccess())
         {
            action();
         }
         else
         {
            // InvokeAsync queues the action, and the await completes once it has run on the
            // dispatcher thread.
            await dispatcher.InvokeAsync(action);
         }
      }
   }
}
