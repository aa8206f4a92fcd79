/*
 * Turns key presses on a WPF element into KeyCombinationPressed events that carry a
 * ShortcutCommand. Shortcut gestures with modifiers become KeyBindings on the element that run one
 * shared command. Every other registered shortcut is stored by Key and handled by the KeyDown and
 * KeyUp handlers, which fire at once, after a hold delay, or on both press and release, depending
 * on the gesture type. isKeyPressedDict holds a CancellationTokenSource for each key being held,
 * so KeyUp can stop a pending delayed event. pushKeyDict records Push keys whose press event has
 * fired, so that only those keys get a release event. Dispose detaches the handlers and clears all
 * tables and bindings.
 */
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SeldaNix.ApplicationCore.Managers
{
    public class ShortcutManager : IShortcutManager
    {
        #region Class members
        /// <summary>
        /// Key-handled shortcuts, looked up by Key alone. Add throws if a second such shortcut uses
        /// the same Key.
        /// </summary>
        readonly Dictionary<Key, Shortcut> keyToShortCut = new Dictionary<Key, Shortcut>();
        /// <summary>
        /// Holds one entry for each key that is down with a timer started. While the entry exists,
        /// further KeyDown events for that key are ignored.
        /// </summary>
        readonly Dictionary<Key, CancellationTokenSource> isKeyPressedDict = new Dictionary<Key, CancellationTokenSource>();
        /// <summary>
        /// Holds every shortcut passed to AddBindings, by CommandKey. It is used only to reject
        /// duplicate command keys.
        /// </summary>
        readonly Dictionary<uint, Shortcut> commandKeyToShortcut = new Dictionary<uint, Shortcut>();
        /// <summary>
        /// Holds Push keys whose delayed press event has fired and whose release event is still
        /// owed. It is also the lock object shared by the timer continuation, KeyUp and
        /// ClearBindings.
        /// </summary>
        readonly HashSet<Key> pushKeyDict = new HashSet<Key>();
        /// <summary>
        /// Milliseconds a Push key must stay down before the press event fires. A shorter tap
        /// produces no events at all.
        /// </summary>
        private const int PushDelay = 100;
        readonly UIElement inputElement;
        readonly ICommand inputBindingCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Relies on the application's main window. If there is none, the other constructor throws
        /// ArgumentNullException.
        /// </summary>
        public ShortcutManager() : this((UIElement)Application.Current.MainWindow)
        {
        }

        public ShortcutManager(UIElement inputElement)
        {
            if (inputElement == null) throw new ArgumentNullException(nameof(inputElement), "Window argument is required");
            this.inputElement = inputElement;
            this.inputElement.KeyDown += InputElementKeyDown;
            this.inputElement.KeyUp += InputElementKeyUp;
            // One command instance is shared by every KeyBinding this manager adds, which lets
            // RemoveKeyBindings find them by reference.
            inputBindingCommand = new DelegateCommand<ShortcutCommand>(InputBindingCommandExecute);
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        ClearBindings();
                        inputElement.KeyDown -= InputElementKeyDown;
                        inputElement.KeyUp -= InputElementKeyUp;
                    }
                }
                finally { disposedValue = true; }
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Events 

        /// <summary>
        ///  Event triggered when a registered key combination is pressed
        /// </summary>
        public event EventHandler<ShortcutEventArgs> KeyCombinationPressed;
        #endregion Events 

        #region Public Methods
        /// <summary>
        /// Adds bindings for keys corresponding to the input parameters
        /// </summary>
        public void AddBindings(params Shortcut[] shortcuts)
        {
            // A null array adds nothing.
            if (shortcuts == null) return;

            foreach (var shortcut in shortcuts)
            {
                // The check runs for each shortcut in turn, so shortcuts earlier in the array stay
                // registered when a later one throws.
                if (commandKeyToShortcut.ContainsKey(shortcut.CommandKey))
                    throw new ArgumentException($"shortcut with commandKey {shortcut.CommandKey} is already registered");
                commandKeyToShortcut.Add(shortcut.CommandKey, shortcut);
                // InputBindings belongs to the element's dispatcher thread, so calls from other
                // threads are marshalled there synchronously.
                if (inputElement.Dispatcher.CheckAccess())
                    AddBinding(shortcut);
                else
                    inputElement.Dispatcher.Invoke(() => { AddBinding(shortcut); });
            }
        }

        /// <summary>
        /// Clear all the registered keys bindings
        /// </summary>
        public void ClearBindings()
        {
            // The lookup tables are cleared and this manager's KeyBindings are removed from the element.
            if (inputElement.Dispatcher.CheckAccess())
                RemoveKeyBindings();
            else
                inputElement.Dispatcher.Invoke(() => { RemoveKeyBindings(); });
            keyToShortCut?.Clear();
            commandKeyToShortcut?.Clear();
            lock (pushKeyDict)
            {
                pushKeyDict.Clear();
            }
            isKeyPressedDict?.Clear();
        }

        #endregion Public Methods

        #region Util/Helper Methods
        private void RemoveKeyBindings()
        {
            // Runs backwards so that RemoveAt does not shift indexes still to be visited. Bindings
            // added by other code are left in place.
            for (int i = inputElement.InputBindings.Count - 1; i >= 0; i--)
            {
                if (inputElement.InputBindings[i].Command == inputBindingCommand)
                    inputElement.InputBindings.RemoveAt(i);
            }
        }

        private void InputElementKeyUp(object sender, KeyEventArgs e)
        {
            // Releases are ignored while the focused element in the element's focus scope is a
            // text box.
            if (System.Windows.Input.FocusManager.GetFocusedElement(inputElement) is TextBoxBase) return;
            if (IsGestureRegistered(e.Key, out Shortcut shortcut))
            {
                if (isKeyPressedDict.ContainsKey(e.Key))
                {
                    lock (pushKeyDict)
                    {
                        // Cancelling under the same lock the continuation takes means the
                        // continuation has either already added the key or will see the
                        // cancellation and return.
                        isKeyPressedDict[e.Key]?.Cancel();
                    }
                    isKeyPressedDict.Remove(e.Key);
                    // A Push key released within 100 ms is cancelled before it reaches
                    // pushKeyDict, so neither event fires. A key released at 300 ms is found there
                    // and fires with isKeyDown false. A LongTap release only cancels, and Shortcut
                    // gestures never have an entry here.
                    if (shortcut.GestureType == GestureType.Push)
                    {
                        bool wasPushed;
                        lock (pushKeyDict)
                        {
                            wasPushed = pushKeyDict.Remove(e.Key);
                        }
                        if (wasPushed) // fire push event
                        {
                            CreateAndFireEvent(shortcut, false);
                        }
                    }
                }
            }
        }

        private void InputElementKeyDown(object sender, KeyEventArgs e)
        {
            if (e.OriginalSource is TextBoxBase) return;

            // Auto-repeat and an already held key are ignored, so each physical press starts at
            // most one timer.
            if (IsGestureRegistered(e.Key, out Shortcut shortcut) && !isKeyPressedDict.ContainsKey(e.Key) && !e.IsRepeat)
            {
                if (shortcut.GestureType == GestureType.Push)
                {
                    var tokenSource = new CancellationTokenSource();
                    isKeyPressedDict.Add(e.Key, tokenSource);
                    // A cancel before the delay ends stops the continuation from running, because
                    // the token is passed to ContinueWith. The IsCancellationRequested check
                    // inside handles a cancel that arrives as the delay completes.
                    Task.Delay(PushDelay, tokenSource.Token).ContinueWith((task)=>
                    {
                        lock (pushKeyDict)
                        {
                            if(tokenSource.IsCancellationRequested)
                            {
                                return;
                            }
                            pushKeyDict.Add(e.Key);
                        }
                        CreateAndFireEvent(shortcut, true);
                    }
                    ,tokenSource.Token);
                }
                else if (shortcut.GestureType == GestureType.LongTap)
                {
                    var tokenSource = new CancellationTokenSource();
                    isKeyPressedDict.Add(e.Key, tokenSource);
                    // Fires once, only after the shortcut's Duration of continuous holding. No
                    // event is sent on release.
                    Task.Delay(shortcut.Duration, tokenSource.Token).ContinueWith((task) =>
                        {
                            if (tokenSource.IsCancellationRequested)
                            {
                                return;
                            }
                            CreateAndFireEvent(shortcut, true);
                        }
                        , tokenSource.Token);
                }
                else if (shortcut.GestureType == GestureType.Shortcut)
                {
                    // Fires immediately with isKeyDown true. No matching release event follows.
                    CreateAndFireEvent(shortcut, true);
                }
            }
        }

        /// <summary>
        /// KeyBindings pass their stored ShortcutCommand as the parameter here, and
        /// CreateAndFireEvent calls this directly, so both paths raise the same event.
        /// </summary>
        private void InputBindingCommandExecute(ShortcutCommand commandParameter)
        {
            KeyCombinationPressed?.Invoke(this, new ShortcutEventArgs(commandParameter));
        }

        private void AddBinding(Shortcut shortcut)
        {
            if (shortcut.GestureType == GestureType.None) return;

            // Only Shortcut gestures with modifiers use WPF KeyBinding. For example, Control with
            // S gives a CommandParameter of "Control+S".
            if (shortcut.GestureType == GestureType.Shortcut && shortcut.ModifierKeys != ModifierKeys.None)
            {
                var keyBinding = new KeyBinding(inputBindingCommand, shortcut.Key, shortcut.ModifierKeys);

                var shortcutCommand = new ShortcutCommand()
                {
                    Key = new AppCommandKey((int)shortcut.CommandKey),
                    GestureType = shortcut.GestureType,
                    CommandParameter = $"{shortcut.ModifierKeys.ToString()}+{shortcut.Key}"
                };

                keyBinding.CommandParameter = shortcutCommand;

                inputElement.InputBindings.Add(keyBinding);
            }
            else
            {
                // Other gestures are matched on Key alone, so any modifiers set on Push or LongTap
                // shortcuts are not checked when a key is pressed.
                keyToShortCut.Add(shortcut.Key, shortcut);
            }
        }

        private bool IsGestureRegistered(Key key, out Shortcut shortcut)
        {
            return keyToShortCut.TryGetValue(key, out shortcut);
        }

        private void CreateAndFireEvent(Shortcut shortcut, bool isKeyDown)
        {
            // The CommandParameter here is the key name alone, for example "S", unlike the
            // modifier form built for KeyBindings.
            var command = new ShortcutCommand()
            {
                Key = new AppCommandKey((int)shortcut.CommandKey),
                GestureType = shortcut.GestureType,
                CommandParameter = $"{shortcut.Key}",
                IsKeyDown = isKeyDown
            };
            InputBindingCommandExecute(command);
        }
        #endregion Util/Helper Methods
    }
}
