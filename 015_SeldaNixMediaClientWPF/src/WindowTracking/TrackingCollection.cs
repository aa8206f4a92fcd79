using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// TrackingCollection
    ///     Holds a collection tracking info blocks.
    ///     Normally it is a collection of tracking info retrieved from current snapshot of window tracker
    /// </summary>
    internal class TrackingCollection
    {
        /// <summary>
        /// Collection
        ///     Dictionary controlID to tracking info
        /// </summary>
        private readonly Dictionary<Tuple<HWNDWrapper, string>, ControlTracker> collection = 
            new Dictionary<Tuple<HWNDWrapper, string>, ControlTracker>();


        /// <summary>
        /// Update
        ///     Synchronize this tracking info from another one
        /// </summary>
        /// <param name="trackingCollection">Tracking collection</param>
        /// <param name="added">Resulting added elements of tracking info</param>
        /// <param name="removed">Resulting removed elements of tracking info</param>
        /// <returns>True if the tracking data is changed </returns>
        internal bool Update(
            TrackingCollection trackingCollection,
            out TrackingCollection added,
            out TrackingCollection removed)
        {
            // The outputs are always new collections, even if nothing changed.
            added = new TrackingCollection();
            removed = new TrackingCollection();

            // Returns true if the collection is changed
            bool isChanged = false;

            // Walk through the keys
            foreach (var info in collection.Keys.ToList())
            {
                // Keys are (window, ID) pairs. An entry present on both sides keeps the existing
                // tracker and is not replaced by the incoming one.
                if (!trackingCollection.collection.ContainsKey(info))
                {
                    // Info was removed
                    var element = collection[info];

                    removed.Add(element);
                    collection.Remove(info);
                    
                    // Flag that the collection is changed
                    isChanged = true;
                }
            }

            // Walk through the keys
            foreach (var info in trackingCollection.collection.Keys)
            {
                if (!collection.ContainsKey(info))
                {
                    // Info is added
                    var element = trackingCollection.collection[info];

                    added.Add(element);
                    collection.Add(info, element);
                     
                    // Flag that the collection is changed
                    isChanged = true;
                }
            }

            return isChanged;
        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="trackingInfo"></param>
        internal void Add(ControlTracker trackingInfo)
        {
            // Duplicate keys are ignored silently, and the first tracker stays. A null tracker
            // would be stored under a (null, null) key.
            var key = Tuple.Create(trackingInfo?.Window, trackingInfo?.TrackingID);
            if (!collection.ContainsKey(key))
            {
                collection.Add(key, trackingInfo);
            }
        }

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="window"></param>
        /// <param name="controlID"></param>
        internal void Remove(HWNDWrapper window, string controlID)
        {
            var key = Tuple.Create(window, controlID);
            collection.Remove(key);
        }

        /// <summary>
        /// Clear
        /// </summary>
        internal void Clear()
        {
            collection.Clear();
        }

        /// <summary>
        /// Get all HWNDs in the collection 
        /// </summary>
        /// <returns>List of HWNDs</returns>
        internal IEnumerable<HWNDWrapper> GetWindows()
        {
            HashSet<HWNDWrapper> windows = new HashSet<HWNDWrapper>();
            foreach (var item in collection.Keys)
            {
                windows.Add(item.Item1);
            }

            return windows;
        }

        /// <summary>
        /// Get controls that certain window  
        /// </summary>
        /// <returns>List of HWNDs</returns>
        internal IEnumerable<ControlTracker> GetControls(HWNDWrapper window)
        {
            List<ControlTracker> controls = new List<ControlTracker>();
            foreach (var key in collection.Keys)
            {
                // This is a linear scan over all keys, matched on window equality as HWNDWrapper
                // defines it.
                if (key.Item1 == window)
                {
                    controls.Add(collection[key]);
                }
            }

            return controls;
        }

        /// <summary>
        /// GetControls
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<ControlTracker> GetControls()
        {
            // This returns the live value collection, so changing the collection while a caller
            // enumerates it will throw.
            return collection.Values;
        }

        /// <summary>
        /// ToString()
        /// </summary>
        /// <returns>Returns string with visual elements</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (var key in collection.Keys)
            {
                builder.Append($"HWND: {key.Item1}, Control: {key.Item2}\n");
            }

            return builder.ToString();
        }
    }

}
