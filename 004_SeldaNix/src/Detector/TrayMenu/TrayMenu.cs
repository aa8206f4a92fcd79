/*
 * Builds the tray context menu from the signed-in state and meeting lists in AppState, and turns
 * clicks on its items into protocol launches of the desktop app. The constructor fills a flat
 * observable list once, so the menu is a snapshot of AppState at that moment, and null entries in
 * that list mark separators. Every item carries a command string in CommandParameter, and
 * MenuItemClick is attached to the items once the list is built. On a click, MenuItemClick parses
 * that string, looks meetings up again in AppState by id, and hands a URI to
 * Utils.LaunchApplication. Meeting commands put their details in JSON, Base32-encoded into the URI
 * path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SeldaNix.Detector.Properties;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Detector.TrayMenu
{
    public class TrayMenu : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared budget for meeting rows across today, tomorrow and recent: each section takes
        /// only what earlier sections left. With 7 meetings today, tomorrow shows at most 3, and
        /// recent is skipped if tomorrow uses those 3.
        /// </summary>
        private const int MaxMeetingsInTray = 10;
        /// <summary>
        /// Grace period that keeps a meeting of today listed until 15 minutes after its start: a
        /// 10:00 meeting still shows at 10:14 and is gone at 10:15, since start plus 15 minutes
        /// must be later than now.
        /// </summary>
        private static readonly TimeSpan UpcomingMeetingExtraTime = TimeSpan.FromMinutes(15);
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing list, created on first access through TrayMenuItems.
        /// </summary>
        private ObservableCollection<TrayMenuItem> menuItems;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }

        private readonly ILogger logger = new Logging.LazyLogger<TrayMenu>();

        public TrayMenu()
        {
            // FillMenuItems is private and only called here, so the items reflect AppState at
            // construction and later AppState changes don't alter this instance.
            FillMenuItems();
        }

        /// <summary>
        /// Null entries are kept in this list as separators, so code iterating it must handle them,
        /// as RegisterMenuItemsEventHandler does.
        /// </summary>
        public ObservableCollection<TrayMenuItem> TrayMenuItems => menuItems ?? (menuItems = new ObservableCollection<TrayMenuItem>());

        /// <summary>
        ///   Generates Menu Items in the context menu of the System Tray
        ///   Indentation of the items in the context menu would be reflected by TrayMenuItem hierarchy
        /// </summary>
        private void FillMenuItems()
        {
            // A non-empty UserId means signed in, and the personal meeting, schedule and recent
            // sections are built. Otherwise only a sign-in entry precedes the entries both cases
            // share.
            if(!string.IsNullOrEmpty(AppState.UserId))
            {
                var personalMeeting = new TrayMenuItem
                {
                    Header = Resources.TrayMenu_Start_Personal_Meeting + " (" + AppState.PersonalMeetingId + ")",
                    CommandParameter = "startPersonal"
                };

                TrayMenuItems.Add(personalMeeting);
                // A null item is a separator.
                TrayMenuItems.Add(null);

                var noOfMeetingsToDisplay = MaxMeetingsInTray;
                // The null-conditional makes a null schedule count as empty, which skips both day
                // sections and leaves the full budget for recent.
                if(AppState.ScheduledMeetings?.Count > 0)
                {
                    // Sorts AppState's own list in place by ascending start time, so the Take
                    // calls below keep the earliest meetings.
                    AppState.ScheduledMeetings.Sort((meeting1, meeting2) =>
                        DateTime.Compare(meeting1.StartTime, meeting2.StartTime));

                    // Filter the meetings to be only for today
                    var todaysMeetings = AppState.ScheduledMeetings
                                                 .Where(item => item.StartTime.Date == DateTime.Now.Date &&
                                                                DateTime.Compare(item.StartTime.Add(UpcomingMeetingExtraTime), DateTime.Now) > 0)
                                                 .Take(noOfMeetingsToDisplay).ToList();
                    // The disabled header is added only when rows follow it. The meeting rows go
                    // into the same flat top-level list, not under the header.
                    if(todaysMeetings.Count > 0)
                    {
                        var todayMenuItem = new TrayMenuItem
                        {
                            Header = Resources.TrayMenu_Today_Upcoming_Meetings,
                            IsEnabled = false
                        };

                        TrayMenuItems.Add(todayMenuItem);
                        AddMeetings(todaysMeetings);
                    }

                    // Take never returns more than the budget, so this stays at zero or above.
                    noOfMeetingsToDisplay -= todaysMeetings.Count;

                    // Filter the meetings to be only for tomorrow
                    var tomorrowMeetings = AppState.ScheduledMeetings
                                                   .Where(item => item.StartTime.Date == DateTime.Now.Date.AddDays(1))
                                                   .Take(noOfMeetingsToDisplay).ToList();
                    // Tomorrow has no time-of-day filter: every meeting dated tomorrow qualifies,
                    // up to what today left.
                    if(tomorrowMeetings.Count > 0)
                    {
                        var tomorrowMenuItem = new TrayMenuItem
                        {
                            Header = Resources.TraMenu_Tomorrow_Meetings,
                            IsEnabled = false
                        };

                        TrayMenuItems.Add(tomorrowMenuItem);
                        AddMeetings(tomorrowMeetings);
                    }

                    noOfMeetingsToDisplay -= tomorrowMeetings.Count;
                    // This separator is added whenever scheduled meetings exist, even if neither
                    // day produced rows.
                    TrayMenuItems.Add(null);
                }

                // Recent needs budget left over, and with no scheduled meetings the full 10 is
                // available.
                if(AppState.RecentMeetings.Count > 0 && noOfMeetingsToDisplay > 0)
                {                    
                    // Sorts in place newest first, because the arguments are swapped compared with
                    // the schedule sort.
                    AppState.RecentMeetings.Sort((meeting1, meeting2) => DateTime.Compare(meeting2.StartTime, meeting1.StartTime));

                    // Parent item without a command; its children form a submenu.
                    var recentMenuItem = new TrayMenuItem
                    {
                        Header = Resources.TrayMenu_Recent_meetings
                    };

                    foreach (var recentMeeting in AppState.RecentMeetings.Take(noOfMeetingsToDisplay))
                    {
                        // Recent rows carry NumericMeetingId, which MenuItemClick matches against
                        // RecentMeetings, while scheduled rows carry Id instead.
                        var menuItem = new TrayMenuItem()
                        {
                            Header = recentMeeting.Title,
                            CommandParameter = "invokeRecent:" + recentMeeting.NumericMeetingId
                        };

                        recentMenuItem.Items.Add(menuItem);
                    }

                    TrayMenuItems.Add(recentMenuItem);
                    TrayMenuItems.Add(null);
                }
            }
            else
            {
                var signInMenuItem = new TrayMenuItem
                {
                    Header = Resources.TrayMenu_SignIn,
                    CommandParameter = "signin"
                };
                
                TrayMenuItems.Add(signInMenuItem);
            }

            // Entries from here on appear for both signed-in and signed-out users.
            var joinMeetingMenuItem = new TrayMenuItem
            {
                Header = Resources.TrayMenu_Join_by_Meeting_ID,
                CommandParameter = "join"
            };
            TrayMenuItems.Add(joinMeetingMenuItem);

            var shareScreenMenuItem = new TrayMenuItem
            {
                Header = Resources.TrayMenu_Share_your_screen,
                CommandParameter = "shareYourScreen"
            };
            TrayMenuItems.Add(shareScreenMenuItem);

            TrayMenuItems.Add(null);

            var launchOnly = new TrayMenuItem
            {
                Header = Resources.TrayMenu_Open_SeldaNix,
                CommandParameter = "launchonly",
                IsEnabled = true
            };

            TrayMenuItems.Add(launchOnly);

            var settings = new TrayMenuItem
            {
                Header = Resources.TrayMenu_Open_SeldaNix_Preferences,
                CommandParameter = "settings",
                IsEnabled = true
            };

            TrayMenuItems.Add(settings);

            // Quit is the only entry whose enabled state comes from AppState.
            var quitApp = new TrayMenuItem
            {
                Header = Resources.TrayMenu_Quit,
                CommandParameter = "closeapp",
                IsEnabled = AppState.QuitMenuEnabled
            };

            TrayMenuItems.Add(quitApp);

            // Handlers are attached only after all items exist, so the recursion also reaches the
            // recent submenu children added above.
            foreach(var trayMenuItem in TrayMenuItems)
            {
                RegisterMenuItemsEventHandler(trayMenuItem);
            }
        }

        /// <summary>
        /// Appends one row per meeting directly to the top-level list, with an icon chosen by the
        /// meeting's start hour.
        /// </summary>
        private void AddMeetings(List<MeetingInfo> meetings)
        {
            // Icons are read from a Resources folder relative to the process working directory,
            // not the executable's folder, and are scaled to 16x16 pixels.
            var defaultImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(new System.Drawing.Bitmap(
                System.IO.Path.Combine(Environment.CurrentDirectory, "Resources/ic_menulet_calendar@2x.png")).GetHbitmap(),
                IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(16, 16));

            var morningImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(new System.Drawing.Bitmap(
                System.IO.Path.Combine(Environment.CurrentDirectory, "Resources/morning-lightbkgrnd@2x.png")).GetHbitmap(),
                IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(16, 16));

            var dayImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(new System.Drawing.Bitmap(
                System.IO.Path.Combine(Environment.CurrentDirectory, "Resources/day-lightbkgrnd@2x.png")).GetHbitmap(),
                IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(16, 16));

            var nightImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(new System.Drawing.Bitmap(
                System.IO.Path.Combine(Environment.CurrentDirectory, "Resources/night-lightbkgrnd@2x.png")).GetHbitmap(),
                IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(16, 16));

            foreach(var meeting in meetings)
            {
                var imageSource = defaultImageSource;
                // The time bands are built on the meeting's own date, so they work for tomorrow's
                // meetings too.
                var morningStart = meeting.StartTime.Date.AddHours(6);
                var afternoonStart = meeting.StartTime.Date.AddHours(12);
                var dayEndsAt = meeting.StartTime.Date.AddHours(19);

                // 06:00 up to 12:00 is morning and 12:00 up to 19:00 is day, so 11:59 gives the
                // morning icon and 12:00 the day icon.
                if(DateTime.Compare(meeting.StartTime, morningStart) >= 0 
                            && DateTime.Compare(meeting.StartTime, afternoonStart) < 0)
                {
                    imageSource = morningImageSource;
                }
                else if(DateTime.Compare(meeting.StartTime, afternoonStart) >= 0
                            && DateTime.Compare(meeting.StartTime, dayEndsAt) < 0)
                {
                    imageSource = dayImageSource;
                }
                else
                {
                    // Everything else is night: 19:00 onward and before 06:00, for example 05:30
                    // or 21:00.
                    imageSource = nightImageSource;
                }

                // The header shows the title plus the short local start time. The command carries
                // the meeting's Id, which MenuItemClick later looks up in ScheduledMeetings.
                var trayMenuItem = new TrayMenuItem
                {
                    Header = meeting.Title + " (" + meeting.StartTime.ToShortTimeString() + ")",
                    CommandParameter = "invoke:" + meeting.Id,
                    Icon = imageSource,
                };

                TrayMenuItems.Add(trayMenuItem);
            }
        }

        /// <summary>
        /// Iterates through TrayMenuItem hierarchy and intializes TrayMenuClick event handler for every TrayMenuItem.
        /// </summary>        
        private void RegisterMenuItemsEventHandler(TrayMenuItem root)
        {
            // Separators are null and carry no handler.
            if(root == null)
            {
                return;
            }

            // Attaches the handler to the item and its children, recursing into children that have
            // their own children.
            root.TrayMenuClick += MenuItemClick;

            foreach (var trayMenuItem in root.Items)
            {
                trayMenuItem.TrayMenuClick += MenuItemClick;

                if(trayMenuItem.HasChildren)
                {
                    RegisterMenuItemsEventHandler(trayMenuItem);
                }
            }

        }

        /// <summary>
        /// Handles TrayMenuClick events of TrayMenuItems.
        /// <param name="sender">TrayMenuItem as the sender of object</param>
        /// <param name="args">TrayMenuItem arguments</param>
        /// </summary>
        public virtual void MenuItemClick(object sender, TrayMenuEventArgs args)
        {
            logger.Info("commandName = " + args.CommandName);
            string meetingId = String.Empty;
            // Meeting commands carry an id after their prefix. The id is cut off, and CommandName
            // is rewritten in the passed args to the bare prefix so the switch can match it. For
            // example, invokeRecent:12345 gives meetingId 12345 and command invokeRecent:.
            if(args.CommandName.Contains("invoke:")) {
                meetingId = args.CommandName.Substring("invoke:".Length);
                args.CommandName = "invoke:";
            } else if(args.CommandName.Contains("invokeRecent:")) {
                meetingId = args.CommandName.Substring("invokeRecent:".Length);
                args.CommandName = "invokeRecent:";
            }
            // Commands matching no case do nothing, and every launch URI goes through
            // AddSecurityContext before Utils.LaunchApplication.
            switch (args.CommandName)
            {
                case "settings":
                    Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://command/showpreferences"));
                    break;
                case "closeapp":
                    // The close command is sent only when the app is running, so quitting doesn't
                    // start it. The tray window is hidden either way.
                    if(Utils.IsSeldaNixAppRunning())
                    {
                        Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://command/closeapp"));
                    }

                    global::SeldaNix.Detector.Detector.Detector.SetTrayWindowVisible(false, false);
                    break;
                case "launchonly":
                    Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://command/launchonly"));
                    break;
                case "signin":
                    Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://layout/signin"));
                    break;
                case "join":
                    // Signed-out users get the guest layout and signed-in users the dashboard;
                    // screen sharing below follows the same rule.
                    Utils.LaunchApplication(
                        string.IsNullOrEmpty(AppState.UserId) ? SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://layout/guest") : SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://layout/dashboard")
                    );
                    break;
                case "shareYourScreen":
                    Utils.LaunchApplication(
                        string.IsNullOrEmpty(AppState.UserId) ? SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://layout/guest_share_screen") : SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://layout/dashboard_share_screen")
                    );
                    break;
                case "startPersonal":
                    // The personal meeting JSON is Base32-encoded so it fits in the URI path.
                    // meeting_api comes from the URL of the current cluster.
                    JObject personalMeetingJson = new JObject();
                    personalMeetingJson.Add(new JProperty("meeting_id", AppState.PersonalMeetingId));
                    personalMeetingJson.Add(new JProperty("source", "menulet_personal"));
                    personalMeetingJson.Add(new JProperty("meeting_api", AppState.GetClusterURL(AppState.Cluster)));
                    logger.Info("startPersonal params: " + AppState.Cluster + " " + AppState.GetClusterURL(AppState.Cluster));

                    string json = SeldaNix.Windows.Common.Base32.Crockford.Encode(personalMeetingJson.ToString());
                    Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://meeting/" + json));
                    break;
                case "invokeRecent:":
                case "invoke:":
                    // Meetings are looked up again by id rather than carried in the item, so a
                    // meeting no longer in AppState does nothing when clicked.
                    var meetingInfo = args
                        .CommandName
                        .Equals("invokeRecent:")
                            ? (AppState.RecentMeetings.Find(meeting => meetingId.Equals(meeting.NumericMeetingId)))
                            : (AppState.ScheduledMeetings.Find(meeting => meetingId.Equals(meeting.Id)));

                    if(meetingInfo != null)
                    {
                        JObject meetingJson = new JObject();

                        // The source tag tells the app which menu section started the meeting.
                        var source = args
                            .CommandName
                            .Equals("invokeRecent:")
                                ? "menulet_recent"
                                : "menulet_upcoming";


                        meetingJson.Add(new JProperty("meeting_id", meetingInfo.NumericMeetingId));
                        meetingJson.Add(new JProperty("meeting_title", meetingInfo.Title));
                        meetingJson.Add(new JProperty("source", source));
                        // The meeting's own API URL wins, and an empty one falls back to the
                        // current cluster's URL.
                        meetingJson.Add(!string.IsNullOrEmpty(meetingInfo.MeetingApi) 
                            ? new JProperty("meeting_api", meetingInfo.MeetingApi)
                            : new JProperty("meeting_api", AppState.GetClusterURL(AppState.Cluster)));

                        // Optional fields are added only when non-empty, so the JSON leaves them
                        // out otherwise.
                        if(!string.IsNullOrEmpty(meetingInfo.AttendeePasscode))
                        {
                            meetingJson.Add(new JProperty("role_passcode", meetingInfo.AttendeePasscode));
                        }

                        if(!string.IsNullOrEmpty(meetingInfo.InterpreterUid))
                        {
                            meetingJson.Add(new JProperty("intUid", meetingInfo.InterpreterUid));
                        }

                        // Same Base32 encoding and URI form as the personal meeting case.
                        string meetingJsonValue = SeldaNix.Windows.Common.Base32.Crockford.Encode(meetingJson.ToString());
                        Utils.LaunchApplication(SeldaNix.Protocol.Utilities.ProtocolUtilities.AddSecurityContext("seldador://meeting/" + meetingJsonValue));
                    }
                    break;
            }
        }
    }
}
