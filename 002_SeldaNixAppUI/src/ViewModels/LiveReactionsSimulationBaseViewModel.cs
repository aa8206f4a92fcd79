/*
 * Backs a control panel that simulates live reactions. Bound commands turn button parameters into
 * a reaction type, a numbered preset group or a timed sequence, and pass the result to protected
 * virtual hooks; those hooks do nothing here, and a derived class overrides them to act. Four
 * display flags are bound properties: each setter stores the value with change notification and
 * then calls a matching hook. The toggle commands flip each flag through its setter, so both steps
 * run. Preset groups come from static factories that build a new collection on each call, and the
 * sequence replays these groups on a background task with fixed pauses.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SeldaNix.AppUI.DTOs;
using Prism.Commands;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels
{
    public class LiveReactionsSimulationBaseViewModel : BindableBase
    {
        #region fields

        /// <summary>
        /// Command fields stay null until their property getter first runs. The getter then creates
        /// one instance and caches it, so every later binding gets the same object.
        /// </summary>
        private DelegateCommand<string> sendReactionCommand;
        private DelegateCommand<string> sendReactionGroupCommand;

        private DelegateCommand sendReactionSequenceCommand;

        private DelegateCommand clearReactionsCommand;

        private DelegateCommand togglePanelBorderCommand;

        private DelegateCommand togglePlaceholderCommand;

        private DelegateCommand toggleClipAnimationsToBoundsCommand;

        private DelegateCommand toggleDropShadowCommand;

        /// <summary>
        /// Starting flag values are border, placeholder and clipping off and drop shadow on. The
        /// derived view model keeps its own copies with the same starting values.
        /// </summary>
        private bool showPanelBorder = false;

        private bool showPlaceholder = false;

        private bool clipAnimationsToBounds = false;

        private bool showDropShadowEffect = true;

        #endregion

        #region public properties

        public bool ShowPanelBorder 
        {
            get => showPanelBorder;
            set
            {
                // SetProperty raises change notification only when the value differs, but the hook
                // on the next line runs on every set, even when the value is unchanged.
                SetProperty(ref showPanelBorder, value);
                SetShowPanelBorderProperty(value);
            } 
        }

        public bool ShowPlaceholder
        {
            get => showPlaceholder;
            set
            {
                SetProperty(ref showPlaceholder, value);
                SetShowPlaceholderProperty(value);
            }
        }

        /// <summary>
        /// Same pattern as ShowPanelBorder: store and notify first, then call the hook, which a
        /// derived class overrides.
        /// </summary>
        public bool ClipAnimationsToBounds
        {
            get => clipAnimationsToBounds;
            set
            {
                SetProperty(ref clipAnimationsToBounds, value);
                SetClipAnimationsToBoundProperty(value);
            }
        }

        public bool ShowDropShadowEffect
        {
            get => showDropShadowEffect;
            set
            {
                SetProperty(ref showDropShadowEffect, value);
                SetDropShadowEffectProperty(value);
            }
        }

        #endregion

        #region commands

        public ICommand SendReactionCommand
        {
            get
            {
                if (sendReactionCommand == null)
                {
                    sendReactionCommand = new DelegateCommand<string>(OnExecuteSendReactionCommand);
                }

                return sendReactionCommand;
            }
        }

        /// <summary>
        /// The parameter comes from the view's CommandParameter and is matched to LiveReactionType
        /// by name, ignoring case, so "clap" gives Clap. A null or unknown name makes TryParse
        /// return false and nothing is sent, while a numeric string parses even when no member has
        /// that value.
        /// </summary>
        private void OnExecuteSendReactionCommand(string parameter)
        {
            if (Enum.TryParse(parameter, true, out LiveReactionType reactionType))
            {
                SendReaction(reactionType);
            }            
        }

        public ICommand SendReactionGroupCommand
        {
            get
            {
                if (sendReactionGroupCommand == null)
                {
                    sendReactionGroupCommand = new DelegateCommand<string>(OnExecuteSendReactionGroupCommand);
                }

                return sendReactionGroupCommand;
            }
        }

        /// <summary>
        /// Passes the raw string on unchanged; only "1" through "5" select a preset, as
        /// SendReactionGroup decides.
        /// </summary>
        private void OnExecuteSendReactionGroupCommand(string parameter)
        {
            SendReactionGroup(parameter);
        }

        public ICommand SendReactionSequenceCommand
        {
            get
            {
                if (sendReactionSequenceCommand == null)
                {
                    sendReactionSequenceCommand = new DelegateCommand(OnExecuteSendReactionSequenceCommand);
                }

                return sendReactionSequenceCommand;
            }
        }

        private void OnExecuteSendReactionSequenceCommand()
        {
            SendReactionSequence();
        }

        public ICommand ClearReactionsCommand
        {
            get
            {
                if (clearReactionsCommand == null)
                {
                    clearReactionsCommand = new DelegateCommand(OnExecuteClearReactionsCommand);
                }

                return clearReactionsCommand;
            }
        }

        private void OnExecuteClearReactionsCommand()
        {
            ClearReactions();
        }

        public ICommand TogglePanelBorderCommand
        {
            get
            {
                if (togglePanelBorderCommand == null)
                {
                    togglePanelBorderCommand = new DelegateCommand(OnExecuteTogglePanelBorderCommand);
                }

                return togglePanelBorderCommand;
            }
        }

        private void OnExecuteTogglePanelBorderCommand()
        {
            // Goes through the property rather than the field, so change notification and the
            // SetShowPanelBorderProperty hook both run; the other three toggle handlers follow the
            // same pattern.
            ShowPanelBorder = !ShowPanelBorder;
        }

        public ICommand TogglePlaceholderCommand
        {
            get
            {
                if (togglePlaceholderCommand == null)
                {
                    togglePlaceholderCommand = new DelegateCommand(OnExecuteTogglePlaceholderCommand);
                }

                return togglePlaceholderCommand;
            }
        }

        private void OnExecuteTogglePlaceholderCommand()
        {
            ShowPlaceholder = !ShowPlaceholder;
        }

        public ICommand ToggleClipAnimationsToBoundsCommand
        {
            get
            {
                if (toggleClipAnimationsToBoundsCommand == null)
                {
                    toggleClipAnimationsToBoundsCommand = new DelegateCommand(OnExecuteToggleClipAnimationsToBoundsCommand);
                }

                return toggleClipAnimationsToBoundsCommand;
            }
        }

        private void OnExecuteToggleClipAnimationsToBoundsCommand()
        {
            ClipAnimationsToBounds = !ClipAnimationsToBounds;
        }

        public ICommand ToggleDropShadowCommand
        {
            get
            {
                if (toggleDropShadowCommand == null)
                {
                    toggleDropShadowCommand = new DelegateCommand(OnExecuteToggleDropShadowCommand);
                }

                return toggleDropShadowCommand;
            }
        }

        private void OnExecuteToggleDropShadowCommand()
        {
            ShowDropShadowEffect = !ShowDropShadowEffect;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Hooks called after each flag setter stores its value. They are empty here, so the base
        /// class only tracks the flags.
        /// </summary>
        protected virtual void SetShowPanelBorderProperty(bool value)
        {
        }

        protected virtual void SetShowPlaceholderProperty(bool value)
        {
        }

        protected virtual void SetClipAnimationsToBoundProperty(bool value)
        {
        }

        protected virtual void SetDropShadowEffectProperty(bool value)
        {
        }

        /// <summary>
        /// Receives one reaction parsed from a command parameter; it is empty here.
        /// </summary>
        protected virtual void SendReaction(LiveReactionType reaction)
        {
        }

        /// <summary>
        /// Every preset group ends up here, but the base does nothing with it.
        /// </summary>
        protected virtual void SendReactionCollection(LiveReactionCollection reactionCollection)
        {
        }

        protected virtual void SendReactionGroup(string groupName)
        {
            // Matching uses exact strings, so only "1" to "5" send anything; any other text,
            // including null or " 1", falls to default and is ignored.
            switch (groupName)
            {
                case "1":
                    SendReactionCollection(GetLiveReactionCollection01());
                    break;

                case "2":
                    SendReactionCollection(GetLiveReactionCollection02());
                    break;

                case "3":
                    SendReactionCollection(GetLiveReactionCollection03());
                    break;

                case "4":
                    SendReactionCollection(GetLiveReactionCollection04());
                    break;

                case "5":
                    SendReactionCollection(GetLiveReactionCollection05());
                    break;

                default:
                    break;
            }
        }

        protected virtual void SendReactionSequence()
        {
            // The method returns at once and the task is not tracked, so starting it twice runs
            // two interleaved sequences and neither can be cancelled. Because the lambda runs on
            // the thread pool, which has no synchronization context, ConfigureAwait(true) still
            // resumes on pool threads, so SendReactionGroup and any override run off the UI
            // thread.
            Task.Run(async () => 
            {
                // Timeline: group 1 at 0 ms, 2 at 2000, 3 at 2500, 4 at 4500, 5 at 5000 and 2
                // again at 11000. The final 2000 ms delay only keeps the task alive afterwards.
                SendReactionGroup("1");
                await Task.Delay(2000).ConfigureAwait(true);

                SendReactionGroup("2");
                await Task.Delay(500).ConfigureAwait(true);

                SendReactionGroup("3");
                await Task.Delay(2000).ConfigureAwait(true);

                SendReactionGroup("4");
                await Task.Delay(500).ConfigureAwait(true);

                SendReactionGroup("5");
                await Task.Delay(6000).ConfigureAwait(true);

                SendReactionGroup("2");
                await Task.Delay(2000).ConfigureAwait(true);
            });
        }

        /// <summary>
        /// Empty here; the derived view model clears by sending an empty collection.
        /// </summary>
        protected virtual void ClearReactions()
        {
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each preset factory returns a new collection on every call, so a hook may keep or change
        /// what it receives without affecting later sends.
        /// </summary>
        static LiveReactionCollection GetLiveReactionCollection01()
        {
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(LiveReactionType.Clap, 1),
                new LiveReactionItem(LiveReactionType.ThumbsUp, 3),
                new LiveReactionItem(LiveReactionType.No, 7)
            };

            return reactionCollection;
        }

        /// <summary>
        /// The smallest preset, with a single item; the sequence sends group "2" twice.
        /// </summary>
        static LiveReactionCollection GetLiveReactionCollection02()
        {
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(LiveReactionType.Clap, 1)
            };

            return reactionCollection;
        }

        static LiveReactionCollection GetLiveReactionCollection03()
        {
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(LiveReactionType.Yes, 1),
                new LiveReactionItem(LiveReactionType.Popper, 2),
                new LiveReactionItem(LiveReactionType.Clap, 1),
                new LiveReactionItem(LiveReactionType.No, 1)
            };

            return reactionCollection;
        }

        static LiveReactionCollection GetLiveReactionCollection04()
        {
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(LiveReactionType.Popper, 2),
                new LiveReactionItem(LiveReactionType.Smile, 8)
            };

            return reactionCollection;
        }

        static LiveReactionCollection GetLiveReactionCollection05()
        {
            // The largest preset holds one item for each of the six reaction types used across
            // these presets, numbered 1 to 6.
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(LiveReactionType.Yes, 1),
                new LiveReactionItem(LiveReactionType.Popper, 2),
                new LiveReactionItem(LiveReactionType.Clap, 3),
                new LiveReactionItem(LiveReactionType.No, 4),
                new LiveReactionItem(LiveReactionType.Smile, 5),
                new LiveReactionItem(LiveReactionType.ThumbsUp, 6)
            };

            return reactionCollection;
        }

        #endregion
    }
}
