/*
 * Exposes setters to the React Native bridge that record the signed-in user, cluster, meeting, log
 * streaming token and feature list on a shared ActiveSessionManager. The constructor accepts only
 * the concrete ActiveSessionManager behind the interface and throws otherwise, so later calls use
 * the manager without null checks. The user and meeting setters set the matching logged-in or
 * active-meeting flag to true. The clear methods reset that flag and replace the whole user or
 * meeting object. Failures inside setCluster, setMeetingDetails and setUserFeatures are logged and
 * swallowed, so JavaScript sees no error.
 */
using System;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Extensions;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;

namespace SeldaNix.ApplicationCore.Modules
{
	public class ActiveSessionModule : ReactContextNativeModuleBase
	{
		private readonly ILogger logger;
		private readonly ActiveSessionManager activeSessionManager;

		public override string Name
		{
			get
			{
				return "ActiveSessionModule";
			}
		}

		public ActiveSessionModule(ReactContext reactContext, IActiveSessionManager manager)
			: base(reactContext)
		{
			logger = new LazyLogger<ActiveSessionModule>();

			// The `as` cast yields null for any other implementation of IActiveSessionManager,
			// which the check below turns into an ArgumentException.
			activeSessionManager = manager as ActiveSessionManager;
			if (activeSessionManager == null)
			{
				logger.Error("Cannot initialize ActiveSessionManager");
				throw new ArgumentException("Instance of IActiveSessionManager is not supported", nameof(manager));
			}

			logger.Info("Created");
		}

		[ReactMethod]
		public void setUserId(string id)
		{
			logger.Info("Setting user id...");
			// setUserId and setUserToken each mark the user as logged in on their own. Either call
			// alone sets the flag, and the other field keeps whatever the current ActiveUser
			// holds.
			activeSessionManager.IsUserLoggedIn = true;
			activeSessionManager.ActiveUser.Id = id;
		}

		[ReactMethod]
		public void setUserToken(string token)
		{
			logger.Info("Setting user token...");
			activeSessionManager.IsUserLoggedIn = true;
			activeSessionManager.ActiveUser.Token = token;
		}

		[ReactMethod]
		public void clearUserDetails()
		{
			logger.Info("Clear user details");
			activeSessionManager.IsUserLoggedIn = false;
			// Replacing the object rather than clearing single fields discards Id and Token
			// together.
			activeSessionManager.ActiveUser = new ActiveUser();
		}

		[ReactMethod]
		public void setCluster(string cluster, string uri)
		{
			logger.Info($"Set cluster to: {cluster} ({uri})");

			try
			{
				// SetCluster runs before the uri string is parsed. If the uri is malformed, the
				// cluster name is already changed while ClusterUri keeps its previous value, and
				// the exception is only logged.
				activeSessionManager.SetCluster(cluster);
				activeSessionManager.ClusterUri = new Uri(uri);
			}
			catch (Exception e)
			{
				logger.Error($"Cannot set cluster: {e}");
			}
		}

		[ReactMethod]
		public void setMeetingDetails(JObject meetingDetails)
		{
			if (meetingDetails == null)
			{
				throw new ArgumentNullException(nameof(meetingDetails));
			}

			try
			{
				// Value<string> returns null for a missing key, so absent fields overwrite the
				// meeting's properties with null instead of failing.
				string id = meetingDetails.Value<string>("meetingId");
				string guid = meetingDetails.Value<string>("meetingGuid");
				string leaderId = meetingDetails.Value<string>("leaderId");
				string token = meetingDetails.Value<string>("meetingToken");
				string callGuid = meetingDetails.Value<string>("callGuid");
				// The meeting token is deliberately left out of this log line.
				logger.Info($"Set MeetingId: {id}, MeetingGuid: {guid}, leaderId: {leaderId}, MeetingToken: (hidden)), CallGUID: {callGuid} ");
				activeSessionManager.IsActiveMeeting = true;
				activeSessionManager.ActiveMeeting.Id = id;
				activeSessionManager.ActiveMeeting.Guid = guid;
				activeSessionManager.ActiveMeeting.LeaderId = leaderId;
				activeSessionManager.ActiveMeeting.Token = token;
				activeSessionManager.ActiveMeeting.CallGuid = callGuid;
			}
			catch (Exception e)
			{
				logger.Error($"Failed to set meeting details - {e.ToString()}");
			}

			return;
		}

		[ReactMethod]
		public void setLogStreamingJWT(string token)
		{
			logger.Info($"Set log streaming JWT token");
			activeSessionManager.LogStreamingJWT = token;
		}

		[ReactMethod]
		public void setUserFeatures(JArray userFeatures)
		{
			if (userFeatures == null)
			{
				throw new ArgumentNullException(nameof(userFeatures), "Failed to set user features");
			}

			logger.Info($"Set user features: {userFeatures.ToString(Newtonsoft.Json.Formatting.None)}");
			try
			{
				// If an element cannot be converted to a string, ToObject throws and UserFeatures
				// keeps its previous value.
				string[] features = userFeatures.ToObject<string[]>();
				activeSessionManager.UserFeatures = features;
			}
			catch (Exception e)
			{
				logger.Error($"Failed to set user features - {e.ToString()}");
			}
		}

		[ReactMethod]
		public void clearMeetingDetails()
		{
			logger.Info("Clear meeting details");
			activeSessionManager.IsActiveMeeting = false;
			activeSessionManager.ActiveMeeting = new ActiveMeeting();
		}
	}
}
