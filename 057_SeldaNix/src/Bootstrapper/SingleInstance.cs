/*
 * Keeps one running instance per user and forwards later command lines to it.
 * InitializeAsFirstInstance must run first, because it sets the shared mutex and pipe name. The
 * owner of the mutex starts a background thread that keeps accepting pipe connections, reads one
 * argument per line and posts each list onto the application's dispatcher. A later instance writes
 * its arguments to the pipe and then drops its mutex handle. Cleanup stops the loop, wakes the
 * waiting listener and releases the mutex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// An application that is told the command lines of the instances started after it.
    /// </summary>
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    /// <summary>
    /// Keeps one instance of the application per user: the first instance owns a named mutex and
    /// listens on a named pipe; a later instance hands its command line over that pipe and exits.
    /// </summary>
    public static class SingleInstance<TApplication>
        where TApplication : Application, ISingleInstanceApp
    {
        private static readonly ILogger Logger = new LazyLogger("SingleInstance");

        private static Mutex singleInstanceMutex;
        private static string pipeName;
        private static Thread listenerThread;
        private static volatile bool listening;

        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            // The user name is appended so that each user gets their own mutex and pipe; "App" for
            // user "user1" gives mutex "Appuser1" and pipe "Appuser1.pipe".
            var applicationIdentifier = uniqueName + Environment.UserName;
            pipeName = applicationIdentifier + ".pipe";

            // firstInstance is true only when this call created the mutex with initial ownership,
            // so this thread owns it and Cleanup must release it.
            singleInstanceMutex = new Mutex(true, applicationIdentifier, out var firstInstance);
            if (firstInstance)
            {
                StartListening();
            }
            else
            {
                SignalFirstInstance(Environment.GetCommandLineArgs());
                // This instance never owned the mutex, so it only disposes the handle; setting it
                // to null makes Cleanup skip ReleaseMutex.
                singleInstanceMutex.Dispose();
                singleInstanceMutex = null;
            }

            return firstInstance;
        }

        public static void Cleanup()
        {
            // Cleared first so that the listener, once woken, sees false and returns instead of
            // reading the wake-up connection as arguments.
            listening = false;
            if (listenerThread != null)
            {
                // Wake the listener that waits for a connection, so that it can end.
                try
                {
                    using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                    {
                        // Connects and closes without writing anything; if no server answers
                        // within 500 ms, the exception is swallowed.
                        client.Connect(500);
                    }
                }
                catch (Exception)
                {
                    // The listener is gone already.
                }

                listenerThread = null;
            }

            singleInstanceMutex?.ReleaseMutex();
            singleInstanceMutex?.Dispose();
            singleInstanceMutex = null;
        }

        private static void StartListening()
        {
            listening = true;
            listenerThread = new Thread(Listen) { IsBackground = true, Name = "SingleInstance" };
            listenerThread.Start();
        }

        private static void Listen()
        {
            while (listening)
            {
                try
                {
                    using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In))
                    {
                        // Blocks until a client connects; on shutdown, Cleanup's empty connection
                        // is what ends this wait.
                        server.WaitForConnection();
                        if (!listening)
                        {
                            return;
                        }

                        var args = new List<string>();
                        using (var reader = new StreamReader(server))
                        {
                            string line;
                            // One argument per line, matching SignalFirstInstance; reading ends
                            // when the client closes its end.
                            while ((line = reader.ReadLine()) != null)
                            {
                                args.Add(line);
                            }
                        }

                        ActivateFirstInstance(args);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged and the loop opens a new server for as long as
                    // listening stays true.
                    Logger.Error($"Failed to receive the command line of another instance - {ex}");
                }
            }
        }

        private static void SignalFirstInstance(IList<string> args)
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    // Waits up to 5 seconds for the first instance's server; on timeout the
                    // arguments are lost and only logged.
                    client.Connect(5000);
                    using (var writer = new StreamWriter(client))
                    {
                        foreach (var arg in args)
                        {
                            writer.WriteLine(arg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to hand the command line to the first instance - {ex}");
            }
        }

        private static void ActivateFirstInstance(IList<string> args)
        {
            if (Application.Current is TApplication application)
            {
                // Posts to the UI dispatcher because this runs on the listener thread; without a
                // current TApplication, the arguments are dropped.
                application.Dispatcher.BeginInvoke(new Action(() => application.SignalExternalCommandLineArgs(args)));
            }
        }
    }
}
