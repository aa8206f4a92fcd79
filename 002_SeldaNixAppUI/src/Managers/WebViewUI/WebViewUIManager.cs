/*
 * Downloads a WebView2 runtime installer, either a fixed-version MSI or an evergreen executable,
 * into the temp folder with WebClient, reports its progress, and can then run it silently. Each
 * download call stores its settings and temp path in fields that the completion callbacks read
 * later, so a second call made before the first finishes overwrites them. A one-shot 30-second
 * timer cancels the client. Each rise in the progress percentage restarts that timer, and
 * completion stops it. Results arrive as events: DownloadComplete or DownloadFailed, then
 * ExtractionComplete or ExtractionFailed. CanUpdateFixedWebView2Runtime compares the installed
 * fixed runtime's version with a remote version file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Timers;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Utilities;
using SeldaNix.AppUI.DTOs.WebViewUI;
using SeldaNix.AppUI.Events.WebViewUI;

namespace SeldaNix.AppUI.Managers.WebViewUI
{
	public sealed class WebViewUIManager : IDisposable
	{
		private const string RuntimeVersion = @"RuntimeVersion.ver";
		private const string WebViewRuntime = @"WebViewRuntime.msi";
		private const string EvergreenWebViewRuntime = @"EverGreenWebViewRuntime.exe";
		private const string WebViewRuntimeMSIInstallationLog = @"WebViewRuntimeMSIInstallationLog.log";

		/// <summary>
		/// Copied from the settings on each download call and read by CompleteDownload once the
		/// asynchronous download has finished.
		/// </summary>
		private bool extractAfterDownload;
		private string baseDownloadPath;
		/// <summary>
		/// Read by the install tasks that run on thread-pool threads.
		/// </summary>
		private volatile string webViewRuntimeTempPath;
		private volatile string everGreenWebViewRuntimeTempPath;
		/// <summary>
		/// Reset to 0 for each download, and used to detect a rise in the percentage.
		/// </summary>
		private int previousProgressPercentage;
		private Timer webClientTimeoutTimer;
		/// <summary>
		/// Milliseconds, so 30 seconds without a rise in progress cancels the download.
		/// </summary>
		private const int WebClientDownloadTimeout = 30000;

		public event EventHandler<Webview2DownloadProgressEventArgs> ProgressChanged;

		public event EventHandler DownloadComplete;

		public event EventHandler ExtractionComplete;

		public event EventHandler DownloadFailed;

		public event EventHandler ExtractionFailed;

		public bool IsDisposed { get; private set; }

		/// <summary>
		/// Only marks the instance as disposed, at most once. The timeout timer is left untouched.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.IsDisposed)
				return;

			try
			{
			}
			finally
			{
				this.IsDisposed = true;
			}
		}

		~WebViewUIManager()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public WebViewRuntimeDetails GetWebViewRuntimeDetails()
		{
			var webViewRuntimeDetailBuilder = new WebViewRuntimeDetailsBuilder();
			return webViewRuntimeDetailBuilder.Build();
		}
		
		/// <summary>
		/// Returns once the download has started, and results come through the events. The URI is
		/// built by plain concatenation, so BaseDownloadPath needs a trailing slash for the file
		/// name to become its own path segment.
		/// </summary>
		public void DownloadAndExtractWebView2(WebView2DownloadSettings settings)
		{
			this.extractAfterDownload = settings.ExtractAfterDownload;
			this.baseDownloadPath = settings.BaseDownloadPath;
			this.webViewRuntimeTempPath = Path.Combine(Path.GetTempPath(), WebViewRuntime);

			var downloadWebViewRuntimeUri = new Uri(settings.BaseDownloadPath + WebViewRuntime);
			this.DownloadWithWebClient(downloadWebViewRuntimeUri, this.webViewRuntimeTempPath,
				OnDownloadProgressChanged, OnDownloadFileCompleted);
		}

		public void DownloadAndExtractEvergreenWebView2(WebView2DownloadSettings settings)
		{
			this.extractAfterDownload = settings.ExtractAfterDownload;
			this.baseDownloadPath = settings.BaseDownloadPath;
			this.everGreenWebViewRuntimeTempPath = Path.Combine(Path.GetTempPath(), EvergreenWebViewRuntime);

			var downloadWebViewRuntimeUri = new Uri(settings.BaseDownloadPath + EvergreenWebViewRuntime);
			this.DownloadWithWebClient(downloadWebViewRuntimeUri, this.everGreenWebViewRuntimeTempPath,
				OnDownloadProgressChanged, OnDownloadEvergreenWebview2FileCompleted);
		}

		/// <summary>
		/// Returns false when the installed runtime is not fixed. Otherwise it compares the trimmed
		/// remote version text with the installed version, so an installed 1.2.3 against a remote
		/// 1.2.4 gives true. Network and version-parsing exceptions propagate to the caller.
		/// </summary>
		public async Task<bool> CanUpdateFixedWebView2Runtime(WebView2UpdateSettings settings)
		{
			Exception error = null;
			var updateRuntimeUri = new Uri(settings.BaseDownloadPath + RuntimeVersion);
			try
			{
				var webViewRuntimeDeatils = new WebViewRuntimeDetailsBuilder().Build();

				if (!webViewRuntimeDeatils.IsFixedRuntime)
				{
					return false;
				}

				var webclient = new WebClient();
				var newRuntimeVersion = new StreamReader(await webclient.OpenReadTaskAsync(updateRuntimeUri))
					.ReadToEnd().Trim();

				var oldVersion = new Version(webViewRuntimeDeatils.Version);
				var newVersion = new Version(newRuntimeVersion);

				// If updated version is greater than old then update is available.
				return oldVersion.CompareTo(newVersion) < 0;
			}
			catch (Exception e)
			{
				error = e;
			}
			finally
			{
				if (error != null)
					throw error;
			}

			return false;
		}

		/// <summary>
		/// The timer starts before DownloadFileAsync, so a download that never reports progress is
		/// still cancelled. If starting throws, the timer is stopped and the exception rethrown.
		/// </summary>
		private void DownloadWithWebClient(Uri uri, string fileName,
			DownloadProgressChangedEventHandler downloadProgressChangedEventHandler,
			AsyncCompletedEventHandler asyncCompletedEventHandler)
		{
			Exception error = null;

			try
			{
				var webClient = new WebClient();
				webClient.DownloadProgressChanged += downloadProgressChangedEventHandler;
				webClient.DownloadFileCompleted += asyncCompletedEventHandler;
				this.previousProgressPercentage = 0;
				this.StartWebClientTimeout(webClient);
				webClient.DownloadFileAsync(uri, fileName);
			}
			catch (Exception e)
			{
				this.StopWebClientTimeout();
				error = e;
			}
			finally
			{
				if (error != null)
					throw error;
			}
		}

		/// <summary>
		/// The timer is stopped first so it cannot cancel the client after completion.
		/// DownloadComplete is raised before any extraction, and extraction is awaited only when
		/// the flag is set.
		/// </summary>
		private async Task CompleteDownload(bool hasError, Func<Task> extractAfterDownloadFunc)
		{
			this.StopWebClientTimeout();
			if (!hasError)
			{
				this.DownloadComplete?.Invoke(this, null);

				if (this.extractAfterDownload)
				{
					await extractAfterDownloadFunc();
				}
			}
			else
			{
				this.DownloadFailed?.Invoke(this, null);
			}
		}

		private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// A new progress percentage needs to be synchronously reported
			// before resetting the web client timeout timer.
			if (e.ProgressPercentage > this.previousProgressPercentage)
			{
				this.RestartWebClientTimeout();
				this.ProgressChanged?.Invoke(this, new Webview2DownloadProgressEventArgs(e.ProgressPercentage));
			}

			// Stored unconditionally, so a lower value lowers the baseline for the next
			// comparison.
			this.previousProgressPercentage = e.ProgressPercentage;
		}

		private async void OnDownloadEvergreenWebview2FileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			var hasError = e.Error != null;
			// If completed successfully then start extraction.
			await this.CompleteDownload(hasError, this.ExtractEvergreenWebView2Async);
		}

		private async Task ExtractEvergreenWebView2Async()
		{
			// Runs on a thread-pool thread, so the events are raised from that thread and not from
			// the caller's.
			await Task.Factory.StartNew(() =>
			{
				try
				{
					// Installer file should be downloaded and copied to the path
					if (File.Exists(this.everGreenWebViewRuntimeTempPath))
					{
						// Runs the downloaded executable with silent-install switches. Exit code 0
						// raises ExtractionComplete. A nonzero code or a missing file raises
						// ExtractionFailed, and an exception while starting or waiting raises
						// DownloadFailed instead.
						var processStartInfo = new ProcessStartInfo()
						{
							FileName = this.everGreenWebViewRuntimeTempPath,
							Arguments = $"/silent /install"
						};
						
						var process = System.Diagnostics.Process.Start(processStartInfo);

						// Blocks the pool thread until the installer exits, so ExitCode is valid
						// afterwards.
						process.WaitForExit();

						if (process.ExitCode == 0)
						{
							this.ExtractionComplete?.Invoke(this, new EventArgs());
						}
						else
						{
							this.ExtractionFailed?.Invoke(this, new EventArgs());
						}
					}
					else
					{
						this.ExtractionFailed?.Invoke(this, new EventArgs());
					}
				}
				catch (Exception)
				{
					this.DownloadFailed?.Invoke(this, new EventArgs());
				}
			});
		}

		private async void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			var hasError = e.Error != null;

			// If completed successfully then start extraction.
			await this.CompleteDownload(hasError, this.ExtractWebView2Async);
		}

		private async Task ExtractWebView2Async()
		{
			await Task.Factory.StartNew(() =>
			{
				try
				{
					// MSI file should be downloaded and copied to the path
					if (File.Exists(this.webViewRuntimeTempPath))
					{
						// Target of the verbose msiexec log, kept in the temp folder.
						var webViewRuntimeMSILogPath = Path.Combine(Path.GetTempPath(), WebViewRuntimeMSIInstallationLog);

						// Create .msi process.
						var process = new System.Diagnostics.Process();
						var startInfo = new System.Diagnostics.ProcessStartInfo();

						// Command to install msi.
						var safeBaseDownloadPath = this.baseDownloadPath?.Replace("\"", string.Empty);
						// Quotes are stripped from the base path so that it cannot close the
						// quoted WEBVIEWURL value early, and a null base path yields an empty
						// value. The /q switch runs msiexec with no UI, and /l*v writes the
						// verbose log.
						startInfo.Arguments =
							$"/i  \"{this.webViewRuntimeTempPath}\"  /q WEBVIEWURL=\"{safeBaseDownloadPath}\" /l*v \"{webViewRuntimeMSILogPath}\"";
						startInfo.FileName = "msiexec";
						process.StartInfo = startInfo;

						// Start process.
						process.Start();

						// Wait for the installation to complete
						process.WaitForExit();

						// Only exit code 0 counts as success. Any other code raises
						// ExtractionFailed.
						if (process.ExitCode == 0)
						{
							this.ExtractionComplete?.Invoke(this, new EventArgs());
						}
						else
						{
							this.ExtractionFailed?.Invoke(this, new EventArgs());
						}
					}
					else
					{
						this.ExtractionFailed?.Invoke(this, new EventArgs());
					}
				}
				catch (Exception)
				{
					this.DownloadFailed?.Invoke(this, new EventArgs());
				}
			});
		}

		/// <summary>
		/// Any earlier timer is stopped first, so at most one exists. AutoReset false makes it fire
		/// once, and the handler cancels the client captured here.
		/// </summary>
		private void StartWebClientTimeout(WebClient webClient)
		{
			this.StopWebClientTimeout();

			this.webClientTimeoutTimer = new Timer()
			{
				AutoReset = false,
				Interval = WebClientDownloadTimeout
			};

			this.webClientTimeoutTimer.Elapsed += (s, e) =>
			{
				webClient.CancelAsync();
			};

			this.webClientTimeoutTimer.Start();
		}

		/// <summary>
		/// Setting the field to null makes later stop and restart calls do nothing.
		/// </summary>
		private void StopWebClientTimeout()
		{
			if (this.webClientTimeoutTimer != null)
			{
				this.webClientTimeoutTimer.Stop();
				this.webClientTimeoutTimer.Dispose();
				this.webClientTimeoutTimer = null;
			}
		}

		/// <summary>
		/// Stop followed by Start resets the countdown to a full interval. It does nothing once the
		/// timer has been cleared.
		/// </summary>
		private void RestartWebClientTimeout()
		{
			if (this.webClientTimeoutTimer != null)
			{
				this.webClientTimeoutTimer.Stop();
				this.webClientTimeoutTimer.Start();
			}
		}
	}
}
