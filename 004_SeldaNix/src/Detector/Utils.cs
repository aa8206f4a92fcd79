/*
 * Static helpers the detector uses to manage its own processes and to hand meetings off to the
 * main application. Stopping sets a named event and waits for other detector processes to exit.
 * Starting launches the detector executable from the current process folder. CloseInstaller closes
 * the setup window and then stops and restarts the detector. Other helpers find the main
 * application through its registered seldador open command, check meeting ids and event URLs,
 * launch protocol URLs, turn a meeting JSON file into an encoded protocol payload, and test
 * whether the main application's named mutex exists.
 */
using System;
using System.Threading;
using SeldaNix.Windows.Common.Native;
using SeldaNix.Detector.Properties;
using System.Diagnostics;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using System.IO;
using Microsoft.Win32;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Windows.Common.Base32;
using System.IO.Pipes;
using System.Security.Principal;

namespace SeldaNix.Detector
{
	static class Utils
	{
		internal const string DetectorExe = "SeldaNix.Detector.exe";
		/// <summary>
		/// These role arguments are matched case-insensitively by App when it chooses the logging
		/// role.
		/// </summary>
		internal const string Detector = "Role.Detector";
		internal const string Watcher = "Role.Watcher";
		internal const string SingleInstanceName = @"Local\B23029DB-DA97-4D7C-9265-B094017BB0E0";
		/// <summary>
		/// Name of the event that StopDetector sets to ask running detectors to stop.
		/// </summary>
		internal const string EventStopDetector = @"25F55C42-A018-462A-89F7-FBC7CCD7F10F";
		internal const string DetectorProcessName = "SeldaNix.Detector";
		private static readonly ILogger Logger;

		/// <summary>
		/// In seconds; WaitDetectorProcesses uses it with TimeSpan.FromSeconds.
		/// </summary>
		private const int WaitForExitTimeout = 10;

		static Utils()
		{
			Logger = new LazyLogger($"Detector Utilities ({Process.GetCurrentProcess().Id})");
		}

		/// <summary>
		/// Stops the scheduled-meetings listener, then sets the stop event if it exists and waits
		/// for other detector processes. Returns true only when the event was found and set. A
		/// missing event, or any exception (which is logged), gives false.
		/// </summary>
		static public bool StopDetector()
		{
			try
			{
			    TrayMenu.ScheduledMeetingsListener.Stop();

				if (EventWaitHandle.TryOpenExisting(EventStopDetector, out EventWaitHandle eventWaitHandle) && eventWaitHandle != null)
				{
					eventWaitHandle.Set();
					WaitDetectorProcesses();
					return true;
				}
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while StopDetector - " + ex.Message);
			}

			return false;
		}

		private static void WaitDetectorProcesses()
		{
			// The current process is excluded, so a detector that stops the others does not wait
			// on itself.
			var processes = Process.GetProcessesByName(DetectorProcessName).Where(x => x.Id != Process.GetCurrentProcess().Id).ToList();

			if (processes.Count > 0)
			{
				Logger.Info($"Found {processes.Count} active processes (except current). Start waiting {WaitForExitTimeout} seconds for process to finish");

				var tasks = new List<Task>();
				foreach (var process in processes)
				{
					// One task per process, so all the waits run together and share the single
					// timeout below.
					var task = Task.Run(() => process.WaitForExit());

					Logger.Info($"task for waiting process {process.Id} started");
					tasks.Add(task);
				}

				// WaitAll returns false once the timeout passes with any process still running.
				// The waiting tasks are not cancelled, and the method returns either way.
				if (Task.WaitAll(tasks.ToArray(), TimeSpan.FromSeconds(WaitForExitTimeout)))
				{
					Logger.Info("All processes were closed");
				}
				else
				{
					Logger.Error($"Not all processes were closed in {WaitForExitTimeout} seconds timeout");
				}
			}
			else
			{
				Logger.Info("Processes count is 0. Nothing to wait");
			}
		}

		/// <summary>
		/// Launches the detector executable through the shell, with the given argument string, in
		/// the current process folder. Failures, including an empty path from CurrentDetectorPath,
		/// are logged and not thrown.
		/// </summary>
		static public void StartNewDetector(string command)
		{
			try
			{
				Logger.Info("Start Detector " + CurrentDetectorPath + " with " + command);

				var process = new Process
				{
					StartInfo = new ProcessStartInfo
					{
						FileName = CurrentDetectorPath,
						Arguments = command,
						UseShellExecute = true,
						WorkingDirectory = CurrentPath
					}
				};

				process.Start();
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while Detector restarted - " + ex.Message);
			}
		}

		static public void StartNewDetector()
		{
			StartNewDetector(string.Empty);
		}

		static public string CurrentPath
		{
			get
			{
				// MainModule is the running executable, so this is this detector's folder even
				// when the current directory differs.
				return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
			}
		}

		static public string CurrentDetectorPath
		{
			get
			{
				// Exceptions from CurrentPath or Path.Combine are logged and give an empty string
				// instead.
				try
				{
					return Path.Combine(CurrentPath, DetectorExe);
				}
				catch (Exception ex)
				{
					Logger.Error("An exception occurred while getting Detector path - " + ex.Message);
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the seldador link handler's open command from HKCU when running under local app
		/// data, otherwise from HKLM, and returns its executable path. Returns empty on any
		/// failure.
		/// </summary>
		static public string GetMainAppPath()
		{
			try
			{
				string path = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

				if (string.IsNullOrEmpty(path))
				{
					Logger.Error("Failed to get the current process directory path");
					throw new Exception("Failed to get the current process directory path");
				}
				
				Logger.Info("DirectoryPath = " + path);
				RegistryKey keyClasses = Registry.LocalMachine;

				// A process folder under local application data marks a per-user install, so the
				// command is read from HKCU instead of HKLM.
				if (path.Contains(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)))
				{
					keyClasses = Registry.CurrentUser;
				}

				Logger.Info($"keyAppPath = {keyClasses}");
				using (RegistryKey key = keyClasses.OpenSubKey(@"Software\Classes\seldador\shell\open\command"))
				{
					if (key != null)
					{
						string appPath = key.GetValue(string.Empty).ToString();
						Logger.Info($"key = {key}");
						// The command holds a quoted executable followed by quoted arguments. For
						// example, "C:\Apps\Selda.exe" "%1" splits at quote-space-quote into
						// "C:\Apps\Selda.exe, and Substring(1) then drops the leading quote.
						return appPath.Split(new string[] { "\" \"" }, StringSplitOptions.None)[0].Substring(1);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while getting application parameters - " + ex.Message);
			}

			return string.Empty;
		}

		/// <summary>
		/// Any failure in GetMainAppPath gives an empty path, which File.Exists reports as absent,
		/// so failures read as not installed.
		/// </summary>
		static public bool IsAppInstalled()
		{
			if (!File.Exists(GetMainAppPath()))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Accepts an id of 3 to 18 characters with either no passcode or one of 4 to 18
		/// characters. For example, id 12345 with passcode abc fails on the passcode length, while
		/// the same id with a null passcode passes.
		/// </summary>
		static public bool IsValidMeetingId(string meetingId, string passCode)
		{
			if (String.IsNullOrEmpty(meetingId))
				return false;

			int idLength = meetingId.Length;
			int passCodeLength = passCode?.Length ?? 0;

			if (idLength >= 3 && idLength <= 18)
			{
				if ((passCodeLength >= 4 && passCodeLength <= 18) || String.IsNullOrEmpty(passCode))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Accepts only absolute http or https URLs whose host appears in the HostNameWhiteList
		/// setting. Null or malformed input throws inside the try and gives false.
		/// </summary>
		public static bool IsValidEventUrl(string event_url)
		{
			try
			{
				var uri = new Uri(event_url);
				if ((uri.Scheme == "http" || uri.Scheme == "https") &&
						Settings.Default.HostNameWhiteList.Contains(uri.Host))
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Shell execution hands the URL to whatever handler is registered for its scheme. True
		/// means only that the start call did not throw.
		/// </summary>
		static public bool LaunchApplication(string protocolUrl)
		{
			try
			{
				Logger.Info("Launching by URI: " + protocolUrl);

				var process = new Process();
				var processStartInfo = new ProcessStartInfo()
				{
					UseShellExecute = true,
					FileName = protocolUrl,
					WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				};
				process.StartInfo = processStartInfo;
				process.Start();

				return true;
			}
			catch (Exception e)
			{
				Logger.Error($"Failed to launch application - {e}");
			}

			return false;
		}

		/// <summary>
		/// Waits up to 5 seconds for the installer to show a visible Close button, then sends
		/// message 0x0010 to the installer window. Whether or not that succeeds, any running
		/// detector is stopped and a new one is started with the given command.
		/// </summary>
		static public void CloseInstaller(string command)
		{
			try
			{
				Logger.Info("Try to find Installer by classname = WixStdBA; caption = SeldaNix Setup");

				IntPtr parentHandle = WindowNativeMethods.FindWindow("WixStdBA", "SeldaNix Setup");

				using (var e = new AutoResetEvent(false))
				{
					// Scans the installer's BUTTON children in the background. It walks the list,
					// pausing 500 ms on a hidden Close button and restarting from the first child
					// 500 ms after reaching the end, until it finds the visible one. With no
					// buttons at all it ends without signalling, and the 5-second wait fails.
					Task.Run(() =>
					{
						IntPtr childHandle = WindowNativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, "BUTTON", null);

						while (childHandle != IntPtr.Zero)
						{
							StringBuilder sb = new StringBuilder(255);

							if (WindowNativeMethods.GetWindowText(childHandle, sb, 255) > 0 && sb.ToString() == "&Close")
							{
								//Gets the state of the window whether showing or not
								if (WindowNativeMethods.IsWindowVisible(childHandle))
								{
									e.Set();
									return;
								}
								else
								{
									Thread.Sleep(500);
								}
							}

							childHandle = WindowNativeMethods.FindWindowEx(parentHandle, childHandle, "BUTTON", null);

							if (childHandle == IntPtr.Zero)
							{
								Thread.Sleep(500);
								childHandle = WindowNativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, "BUTTON", null);
							}
						}
					});

					if (e.WaitOne(5000))
					{
						Logger.Info("Closing Installer");

						WindowNativeMethods.SendMessage(parentHandle, 0x0010, IntPtr.Zero, IntPtr.Zero);
					}
					else
					{
						Logger.Error("Could not close Installer");
					}
				}

				Logger.Info("Try to Stop previous Detector.exe if it exists");

				StopDetector();
				StartNewDetector(command);
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while find and close Installer window - " + ex.Message);
			}
		}

		/// <summary>
		/// Reads a meeting JSON file, re-keys the known fields for the protocol URL, then
		/// Crockford-encodes the serialized result. For example,
		/// {"meetingId":"123","meetingPasscode":"abcd"} becomes
		/// {"meeting_id":"123","role_passcode":"abcd"} before encoding. Absent keys are skipped and
		/// other keys dropped. JSON that is not an object, or any read or parse failure, gives an
		/// empty string.
		/// </summary>
		public static string GetProtocolUrl(string filePath)
		{
			try
			{
				// Opened with read and write sharing, so a file that another process still has
				// open can be read.
				using (var filestream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
				using (var streamReader = new StreamReader(filestream, Encoding.UTF8))
				{
					var parameters = streamReader.ReadToEnd();
					if (JToken.Parse(parameters) is JObject json)
					{
					    var url = new JObject();

					    if(json["meetingApi"] != null)
					        url.Add(new JProperty("meeting_api", (string)json.Property("meetingApi").Value));

					    if(json["meetingId"] != null)
					        url.Add(new JProperty("meeting_id", (string)json.Property("meetingId").Value));

					    if (json["meetingPasscode"] != null)
					        url.Add(new JProperty("role_passcode", (string)json.Property("meetingPasscode").Value));

					    if (json["mixpanelConnectionId"] != null)
					        url.Add(new JProperty("mixpanel_connection_id", (string)json.Property("mixpanelConnectionId").Value));

					    if (json["join_mode"] != null)
					        url.Add(new JProperty("join_mode", (string)json.Property("join_mode").Value));

					    parameters = JsonConvert.SerializeObject(url);

						if (!string.IsNullOrEmpty(parameters))
						{
							return Crockford.Encode(parameters);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while getting protocol url - " + ex.Message);
			}

			return string.Empty;
		}

		/// <summary>
		/// Tries to create the main application's named mutex. If the mutex already existed, the
		/// application counts as running. If this call created it, the mutex is released and
		/// disposed at once, so this check alone does not make later checks report running.
		/// </summary>
		public static bool IsSeldaNixAppRunning()
		{
		    var actuallyCreated = false;

			try
			{
				using (var mutex = new Mutex(true, "986CAE46-F47F-4C93-9375-EB7DB4C1D149", out actuallyCreated))
				{
					if (!actuallyCreated)
					{
					    Logger.Info("Application is running");
						// Because we are not the owner, we won't release the mutex if it fails.
						// Consider it created because it already existed.
						return true;
					}

					// This is the actual owner of the mutex, but we don't want to keep it.
					Logger.Info("Application is not running");
					mutex.ReleaseMutex();
					
				    return false;
				}
			}
			catch (Exception ex)
			{
				Logger.Error("An exception occurred while working with mutex - " + ex.Message);
				return actuallyCreated;
			}
		}
	}
}
