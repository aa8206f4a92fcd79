/*
 * Reads upcoming appointments from the local Outlook calendar through late-bound COM calls and
 * returns them as an OutlookMeetingDetailsCollection. FetchMeetingListAsync holds a one-slot
 * semaphore and returns the cached collection if the last refresh began less than a minute ago.
 * Otherwise it runs the COM work on a thread-pool task through FetchMeetingsAsync and
 * FetchMeetingListInternal. That work attaches to a running Outlook or starts one, restricts the
 * default calendar folder to a date window, and converts each item with
 * OutlookMeetingDetailsExtractor. The COM objects it obtains are released in a finally block, and
 * Outlook is quit only when this code started it.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.OutlookIntegrator.DTOs;
using Microsoft.Win32;
using Newtonsoft.Json;
using SeldaNix.OutlookIntegrator.Interfaces;
using SeldaNix.Logging.Interfaces;
using SeldaNix.OutlookIntegrator.Exceptions;
using SeldaNix.OutlookIntegrator.Utilities;

namespace SeldaNix.OutlookIntegrator.Managers
{
    /// <summary>
    /// Callers should call Dispose to free the semaphore; the finalizer path only marks the
    /// instance as disposed.
    /// </summary>
    public sealed class OutlookManager : IOutlookManager, IDisposable
    {
        private readonly ILogger logger = new LazyLogger<OutlookManager>();
        private const string OutlookApplicationType = "Outlook.Application";
        private const string RalsatixOutlookAddInRegistryKey = @"Software\Microsoft\Office\Outlook\Addins\SeldaNix Outlook Addin";
        /// <summary>
        /// Window length in days used when a caller passes null parameters.
        /// </summary>
        private const int MaximumDaysToFetch = 14;
        //Fix this error when running outlookManager after crashing or not closing it properly
        private const int CO_E_SERVER_EXEC_FAILURE = unchecked((int)0x80080005);

        /// <summary>
        /// Passed to GetDefaultFolder so the calendar is located by folder type rather than by its
        /// display name.
        /// </summary>
        private const int OutlookCalendarFolderId = 9;

        /// <summary>
        /// One slot, so only one fetch or cache check runs at a time and the cache fields below are
        /// touched by one caller at a time.
        /// </summary>
        private readonly SemaphoreSlim mutexOutlookAccess = new SemaphoreSlim(initialCount: 1);
        /// <summary>
        /// Milliseconds since DateTime.MinValue at the start of the last refresh; 0 makes the first
        /// check always stale.
        /// </summary>
        private long latestUpdate = 0;
        private OutlookMeetingDetailsCollection latestMeetings = null;
        private bool disposedValue;

        /// <summary>
        /// 60,000 ms, so cached meetings are reused for one minute after a refresh starts.
        /// </summary>
        private const long BounceThreshold = 1000 * 60;

        private void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    mutexOutlookAccess.Dispose();
                }
            }
            finally
            {
                // Set in finally so a second Dispose call is a no-op even if disposing the
                // semaphore threw.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes the object.
        /// </summary>
        ~OutlookManager()
        {
            // Managed fields are not touched from the finalizer, so this only sets the disposed
            // flag.
            Dispose(false);
        }

        /// <summary>
        /// Internal release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc/>
        public bool IsOutlookInstalled => GetIsOutlookInstalled();

        /// <inheritdoc/>
        public bool IsOutlookAddinInstalled => GetIsOutlookAddinInstalled();

        /// <inheritdoc />
        public async Task<OutlookMeetingDetailsCollection> FetchMeetingListAsync(FetchMeetingListParams parameters, CancellationToken ct)
        {
            logger.Trace("Start fetch Outlook meetings");

            try
            {
                // The wait does not observe ct, so a caller queued behind a slow fetch waits until
                // it finishes.
                await mutexOutlookAccess.WaitAsync().ConfigureAwait(continueOnCapturedContext: false);
                // IsDataFresh restarts the one-minute window whenever it reports stale data, so it
                // must run before the fetch; a null cache forces a fetch even inside the window.
                if (IsDataFresh() && latestMeetings != null)
                {
                    logger.Trace("Fetched earlier data is still actual, return");
                    return latestMeetings;
                }
                // Cleared first so that if the fetch throws, the next call within the window finds
                // no cache and fetches again instead of returning older data.
                latestMeetings = null;
                var fetchedMeetings = await FetchMeetingsAsync(parameters, ct).ConfigureAwait(continueOnCapturedContext: false);
                latestMeetings = fetchedMeetings;
                return latestMeetings;
            }
            finally
            {
                mutexOutlookAccess.Release();
            }
        }

        private async Task<OutlookMeetingDetailsCollection> FetchMeetingsAsync(FetchMeetingListParams parameters, CancellationToken ct)
        {
            // Runs the blocking COM calls on a thread-pool thread; if ct is already canceled when
            // the task is scheduled, the task is canceled without running.
            return await Task.Run(() =>
            {
                logger.Debug("Fetching Outlook meetings is started");

                ct.ThrowIfCancellationRequested();

                return FetchMeetingListInternal(parameters, ct);

            }, ct).ConfigureAwait(continueOnCapturedContext: false);
        }

        private bool IsDataFresh()
        {
            // Converts current local time to milliseconds; for example a last update at 1,000,000
            // and now at 1,070,000 gives 70,000 > 60,000, so the data is stale and the window
            // restarts at 1,070,000.
            var now = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            if ((now - latestUpdate) > BounceThreshold)
            {
                latestUpdate = now;
                return false;
            }

            return true;
        }

        private static bool GetIsOutlookInstalled()
        {
            // Outlook counts as installed when its ProgID resolves to a COM type; no instance is
            // created here.
            var type = Type.GetTypeFromProgID(OutlookApplicationType);

            return type != null;
        }

        private static bool GetIsOutlookAddinInstalled()
        {
            // The machine-wide hive is checked first, and the current user's hive only if the key
            // is absent there.
            var installedOnLocalMachine = Registry.LocalMachine.OpenSubKey(RalsatixOutlookAddInRegistryKey) != null ? true : false;
            if (installedOnLocalMachine)
            {
                return true;
            }

            var installedOnCurrentUser = Registry.CurrentUser.OpenSubKey(RalsatixOutlookAddInRegistryKey) != null ? true : false;

            return installedOnCurrentUser;
        }

        private static FetchMeetingListParams GetDefaultFetchMeetingListParameters()
        {
            // MaxResults of -1 means no limit because the fetch loop enforces only positive
            // values.
            return new FetchMeetingListParams
            {
                MaxDaysToFetch = MaximumDaysToFetch,
                MaxResults = -1 /*Unlimited*/
            };
        }

        /// <summary>
        /// Fetch Outlook meeting list
        /// </summary>
        /// <param name="parameters">See <see cref="FetchMeetingListParams"/></param>
        /// <param name="ct">Cancellation token</param>
        /// <exception cref="OperationCanceledException">If operation is canceled</exception>
        /// <exception cref="OutlookNotInstalledException">If outlook not installed</exception>
        /// <exception cref="OutlookCalendarNotConfigureException">If outlook calendar not configured</exception>
        /// <exception cref="OutlookCalendarAccessException">If outlook calendar access denied</exception>
        /// <returns>Collection of outlook meetings</returns>
        private OutlookMeetingDetailsCollection FetchMeetingListInternal(FetchMeetingListParams parameters, CancellationToken ct)
        {
            var paramToUse = parameters ?? GetDefaultFetchMeetingListParameters();
            logger.Trace($"Fetch meeting list: {paramToUse}");
            //"Calendar" folder display name depends on localization(language) - use type
            dynamic outlookApp = null;
            dynamic outlookNamespace = null;
            dynamic calendarFolder = null;
            dynamic outlookCalendarItems = null;
            dynamic outlookCalendarDateRange = null;
            bool isCalledThisOutlookAppInstance = false;
            try
            {
                // Evaluated inside the try so the failure is also logged by the outer catch before
                // rethrowing.
                if (!IsOutlookInstalled)
                {
                    logger.Error($"Failed to fetch outlook meeting list - Outlook not installed");
                    throw new OutlookNotInstalledException();
                }

                ct.ThrowIfCancellationRequested();
                try
                {
                    // Attaches to an already running Outlook; when none runs this throws
                    // COMException and a new instance is created below.
                    outlookApp = Marshal.GetActiveObject(OutlookApplicationType);
                    logger.Trace("Outlook is active - use it and leave active");
                }
                catch (COMException)
                {
                    logger.Trace("Outlook is closed - activate it and close after");

                    try
                    {
                        outlookApp = Activator.CreateInstance(Type.GetTypeFromProgID(OutlookApplicationType));
                    }
                    catch (COMException comEx)
                    {
                        if (comEx.ErrorCode == CO_E_SERVER_EXEC_FAILURE)
                        {
                            logger.Warn($"Retry to create Outlook, IsAddInInstalled: {IsOutlookAddinInstalled}");
                            outlookApp = Activator.CreateInstance(Type.GetTypeFromProgID(OutlookApplicationType));
                        }
                        else
                        {
                            throw;
                        }
                    }
                    // Marks that this call started Outlook, so the finally block quits it; an
                    // instance found running is left open.
                    isCalledThisOutlookAppInstance = true;
                }

                if (outlookApp == null)
                {
                    logger.Error("Cannot create Outlook instance");
                    throw new OutlookException("Cannot create Outlook instance");
                }

                // DateTime.Today is local midnight; with 14 days the window runs from today 00:00
                // to day 14 00:00, so it covers today and the next 13 days.
                var start = DateTime.Today;
                var end = start.AddDays(paramToUse.MaxDaysToFetch);

                // The "g" format writes the short date and time in the current culture, which is
                // the form Restrict compares [Start] and [End] against.
                string dateFilter = "[Start] >= '" + start.ToString("g") + "' AND  [End] < '" + end.ToString("g") + "'";

                outlookNamespace = outlookApp.GetType().InvokeMember("GetNameSpace", BindingFlags.InvokeMethod, null, outlookApp, new[] { "MAPI" });

                if (outlookNamespace == null)
                {
                    logger.Error("Failed to fetch outlook meeting list - Unable to access outlook namespace");
                    throw new OutlookCalendarAccessException("Outlook access denied");
                }

                var args = new object[] { OutlookCalendarFolderId };
                calendarFolder = outlookNamespace.GetType().InvokeMember("GetDefaultFolder", BindingFlags.InvokeMethod, null, outlookNamespace, args);
                ct.ThrowIfCancellationRequested();

                if (calendarFolder == null)
                {
                    logger.Error("Failed to fetch outlook meeting list - Outlook calendar is not configured");
                    throw new OutlookCalendarNotConfigureException("Outlook calendar not configured");
                }

                outlookCalendarItems = calendarFolder.GetType().InvokeMember("Items", BindingFlags.InvokeMethod, null, calendarFolder, null);

                // IncludeRecurrences is set and the items are sorted by [Start] before Restrict so
                // recurring meetings appear as separate occurrences within the window.
                outlookCalendarItems.GetType().InvokeMember("IncludeRecurrences", BindingFlags.SetProperty, null, outlookCalendarItems, new object[] { true });
                outlookCalendarItems.GetType().InvokeMember("Sort", BindingFlags.InvokeMethod, null, outlookCalendarItems, new object[] { "[Start]" });
                outlookCalendarDateRange = outlookCalendarItems.GetType().InvokeMember("Restrict", BindingFlags.InvokeMethod, null, outlookCalendarItems, new object[] { dateFilter });

                var result = new OutlookMeetingDetailsCollection();

                int outlookCalendarDateRangeItemCount = 0;

                // Items are walked with GetFirst and GetNext, and the loop ends when GetNext
                // returns null.
                dynamic outlookCalendarDateRangeCurrent = outlookCalendarDateRange.GetFirst();

                dynamic calendarFolderItems;
                while (outlookCalendarDateRangeCurrent != null)
                {
                    calendarFolderItems = OutlookMeetingDetailsExtractor.ExtractMeetingDetails(outlookCalendarDateRangeCurrent);
                    // Each item is released right after extraction so references do not pile up
                    // across a long calendar.
                    ReleaseObj(ref outlookCalendarDateRangeCurrent);

                    // Items the extractor returns as null are skipped and not counted toward
                    // MaxResults.
                    if (calendarFolderItems != null)
                    {
                        if (paramToUse.MaxResults > 0)
                        {
                            // The counter advances only when a limit is set; with MaxResults 3 the
                            // fourth extracted meeting makes the count 4, which exceeds 3, so the
                            // loop ends with three meetings added.
                            if (++outlookCalendarDateRangeItemCount > paramToUse.MaxResults)
                            {
                                break;
                            }
                        }
                        result.MeetingDetails.Add(calendarFolderItems);
                    }
                    // Checked once per item, so cancellation takes effect between items, and the
                    // finally block still releases everything.
                    ct.ThrowIfCancellationRequested();
                    outlookCalendarDateRangeCurrent = outlookCalendarDateRange.GetNext();
                }

                LogOutlookMeetingDetailsCollection(result, outlookCalendarDateRangeItemCount);

                return result;
            }
            catch (Exception e)
            {
                // Logs every failure, including cancellation and the Outlook exceptions above, and
                // rethrows it unchanged.
                logger.Error($"Failed to fetch outlook meeting list: {e}");
                throw;
            }
            finally
            {
                // Each object is released only if it was obtained, since a failure can stop the
                // sequence at any step.
                if (outlookCalendarDateRange != null)
                {
                    logger.Verbose("Clean up Calendar DataRange");
                    ReleaseObj(ref outlookCalendarDateRange);
                }

                if (outlookNamespace != null)
                {
                    logger.Verbose("Clean up MAPI Namespace");
                    ReleaseObj(ref outlookNamespace);
                }

                if (outlookCalendarItems != null)
                {
                    logger.Verbose("Clean up Calendar Items");
                    ReleaseObj(ref outlookCalendarItems);
                }

                if (calendarFolder != null)
                {
                    logger.Verbose("Clean up calendar folder");
                    ReleaseObj(ref calendarFolder);
                }

                try
                {
                    if (outlookApp != null)
                    {
                        // Quit is called only on an instance this call created, so a user's open
                        // Outlook stays open.
                        if (isCalledThisOutlookAppInstance)
                        {
                            logger.Verbose("Close Outlook before release");
                            outlookApp.Quit();
                        }

                        logger.Verbose("Release Outlook");
                        ReleaseObj(ref outlookApp);
                    }
                }
                catch (COMException comEx)
                {
                    logger.Warn($"Failed to clean Outlook: {comEx}");
                }

                logger.Info("Outlook is released");
                // Forces collection and finalization so runtime wrappers for the released COM
                // objects are cleaned up before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Takes the variable by ref so the caller's reference is set to null even when the release
        /// fails.
        /// </summary>
        private void ReleaseObj(ref dynamic obj)
        {
            try
            {
                // ReleaseComObject returns the wrapper's remaining reference count, which is
                // expected to reach 0 after a single release.
                var count = Marshal.ReleaseComObject(obj);
                if (count != 0)
                {
                    logger.Error($"An Outlook object has references  ({count}) after release, it may indicate about a problem");
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so one failed release does not stop the
                // remaining cleanup steps.
                logger.Error($"An error has occured during release an Outlook object: {e}");
            }
            finally
            {
                obj = null;
            }
        }

        private void LogOutlookMeetingDetailsCollection(OutlookMeetingDetailsCollection collection, int count)
        {
            // Empty or null collections log nothing, not even the record count.
            if (collection?.MeetingDetails == null || collection.MeetingDetails.Count == 0)
            {
                return;
            }
            try
            {
                logger.Info($"Fetched: {count} records");

                // Serialization to indented JSON happens only when verbose logging is on, which
                // avoids that cost otherwise.
                if (logger.IsVerboseEnabled())
                {
                    var j = JsonConvert.SerializeObject(collection, formatting: Newtonsoft.Json.Formatting.Indented);
                    logger.Verbose("Fetched Meetings => " + j);
                }
            }
            catch
            {
                //Do nothing it is just debug
            }
        }
    }
}
