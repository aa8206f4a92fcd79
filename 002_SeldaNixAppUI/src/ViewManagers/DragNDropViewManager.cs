/*
 * Bridges a React Native drag-and-drop view. Each created view gets its own
 * ExtendedListViewViewModel, kept in a dictionary keyed by the view. The "items" prop is
 * deserialized into Device objects and handed to that view model. When a view model raises
 * DragComplete, the manager finds the owning view by reverse lookup and dispatches a completion
 * event with source and target ids to JavaScript. Dropping a view unsubscribes its view model and
 * removes the entry, so props and drops only work for views this manager created.
 */
using System;
using SeldaNix.AppUI.Views;
using SeldaNix.AppUI.ViewModels;
using System.Collections.Generic;
using ReactNative.Collections;
using ReactNative.UIManager;
using ReactNative.Bridge;
using SeldaNix.AppUI.Events.Collaboration;
using Newtonsoft.Json.Linq;
using SeldaNix.AppUI.Events;
using ReactNative.UIManager.Events;
using SeldaNix.AppUI.DTOs;
using System.Collections.ObjectModel;
using System.Linq;
using ReactNative.UIManager.Annotations;

namespace SeldaNix.AppUI.ViewManagers
{
    public class DragNDropViewManager : SimpleViewManager<DragNDropView>
    {
        public override string Name => nameof(DragNDropViewManager);
        private ReactContext Context { get; }

        /// <summary>
        /// Entries are added on create and removed on drop. The indexer throws for any view without
        /// an entry.
        /// </summary>
        private readonly IDictionary<DragNDropView, ExtendedListViewViewModel> dragNDropViewDict = new Dictionary<DragNDropView, ExtendedListViewViewModel>();
        public DragNDropViewManager(ReactContext reactContext)
        {
            if (reactContext == null)
            {
                throw new ArgumentNullException(nameof(reactContext), "Failed to create dragNdrop view manager");
            }
            Context = reactContext;
        }

        [Obsolete("Use 'CustomDirectEventTypeConstants' instead.")]
        public override IReadOnlyDictionary<string, object> ExportedCustomDirectEventTypeConstants
        {
            get
            {
                // Links the native event name to the JS prop onDragNDropCompleted so dispatched
                // events reach that handler.
                return new Dictionary<string, object>
                {                    
                    {
                        "dragNDropCompletedEvent",
                        new Dictionary<string, object>
                        {
                            { "registrationName", "onDragNDropCompleted" },
                        }
                    }
                };
            }
        }

        protected override DragNDropView CreateViewInstance(ThemedReactContext reactContext)
        {
            ExtendedListViewViewModel extendedListViewViewModel = new ExtendedListViewViewModel();

            DragNDropView dragNDropView = new DragNDropView()
            {
                DataContext = extendedListViewViewModel
            };

            // One shared handler serves every view and identifies the view from the sender.
            extendedListViewViewModel.DragComplete += ViewModel_DragComplete;
            dragNDropViewDict.Add(dragNDropView, extendedListViewViewModel);

            return dragNDropView;
        }

        /// <summary>
        /// Called when view is detached from view hierarchy and allows for optional cleanup.
        /// </summary>
        /// <param name="reactContext">react context</param>
        /// <param name="view">drag n drop view</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, DragNDropView view)
        {
            if(view == null)
            {
                return;
            }

            // Unsubscribes before removing the entry so the view model no longer references this
            // manager's handler.
            dragNDropViewDict[view].DragComplete -= ViewModel_DragComplete;
            dragNDropViewDict.Remove(view);
            base.OnDropViewInstance(reactContext, view);
        }

        private void ViewModel_DragComplete(object sender, Events.DragEventArgs e)
        {
            var viewModel = sender as ExtendedListViewViewModel;
            if(viewModel == null)
            {
                return;
            }

            // A linear search by view model. If no entry matches, the default pair has a null Key.
            int tag = dragNDropViewDict.FirstOrDefault(x => x.Value == viewModel).Key.GetTag();
            // Target uses a null-conditional, so the event carries a null Target id when there is
            // no target. Source is dereferenced directly.
            var eventArgs = new { Source = e.Source.Id, Target = e.Target?.Id };

            DragnDropCompletedEvent dragnDropCompletedEvent = new DragnDropCompletedEvent(tag, JObject.FromObject(eventArgs));
            Context.GetNativeModule<UIManagerModule>().EventDispatcher.DispatchEvent(dragnDropCompletedEvent);

        }

        /// <summary>
        /// Sets the device collection
        /// </summary>
        /// <param name="extendedView">drag n drop view</param>
        /// <param name="items">item collection as json array</param>
        [ReactProp("items")]
        public void SetDeviceCollection(DragNDropView extendedView, JArray items)
        {
            if(extendedView == null || items == null)
            {
                return;
            }

            // An empty JSON array yields an empty collection.
            Device[] deviceArray = items.ToObject<Device[]>();

            // Each update replaces the whole collection rather than merging. For example, sending
            // two items after three leaves exactly two.
            dragNDropViewDict[extendedView].Items = new ObservableCollection<Device>(deviceArray);
        }

    }
}
