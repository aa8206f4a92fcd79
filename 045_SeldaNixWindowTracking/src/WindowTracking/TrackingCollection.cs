/*
 * Holds ControlTracker entries keyed by the pair of window and tracking id. Tuple keys compare by
 * their components, so a second tracker with the same window and id is ignored by Add. Update
 * reconciles this collection with a freshly built one and reports the difference through two new
 * collections.
 */
using SeldaNix.MediaClient.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace SeldaNix.WindowTracking.WindowTracking
{
	#region Source code for WindowTracker.TrackingCollection class
	internal class TrackingCollection
	{
		private readonly Dictionary<Tuple<HWNDWrapper, string>, ControlTracker> collection = new Dictionary<Tuple<HWNDWrapper, string>, ControlTracker>();

		#region Public methods
		/// <summary>
		/// It removes keys absent from the new collection, then adopts keys it lacks, and returns
		/// true if anything changed. Example: with this = {(A,x),(A,y)} and new = {(A,y),(B,z)},
		/// removed gets (A,x), added gets (B,z), and the result is true. The entry for (A,y) keeps
		/// its old tracker object, not the new one.
		/// </summary>
		internal bool Update(TrackingCollection trackingCollection, out TrackingCollection added, out TrackingCollection removed)
		{
			added = new TrackingCollection();
			removed = new TrackingCollection();
			bool result = false;
			// ToList takes a copy of the keys, because entries are removed from the dictionary
			// inside this loop.
			foreach (Tuple<HWNDWrapper, string> tuple in this.collection.Keys.ToList())
			{
				if (!trackingCollection.collection.ContainsKey(tuple))
				{
					ControlTracker trackingInfo = this.collection[tuple];
					removed.Add(trackingInfo);
					this.collection.Remove( tuple );
					result = true;
				}
			}
			foreach (Tuple<HWNDWrapper, string> tuple in trackingCollection.collection.Keys)
			{
				if (!this.collection.ContainsKey(tuple))
				{
					ControlTracker trackingInfo = trackingCollection.collection[tuple];
					added.Add(trackingInfo);
					this.collection.Add( tuple, trackingInfo );
					result = true;
				}
			}
			return result;
		}

		internal void Add(ControlTracker trackingInfo)
		{
			// A null trackingInfo produces the key (null, null).
			Tuple<HWNDWrapper, string> tuple = Tuple.Create(trackingInfo?.Window, trackingInfo?.TrackingID);
			if (!this.collection.ContainsKey(tuple))
			{
				this.collection.Add(tuple, trackingInfo);
			}
		}

		internal void Remove(HWNDWrapper window, string controlID)
		{
			Tuple<HWNDWrapper, string> tuple = Tuple.Create(window, controlID);
			this.collection.Remove(tuple);
		}

		internal void Clear()
		{
			this.collection.Clear();
		}

		internal IEnumerable<HWNDWrapper> GetWindows()
		{
			// The HashSet drops duplicates, so each window appears once however many controls it
			// has.
			HashSet<HWNDWrapper> windows = new HashSet<HWNDWrapper>();
			foreach (Tuple<HWNDWrapper, string> tuple in this.collection.Keys)
			{
				windows.Add(tuple.Item1);
			}
			return windows;
		}

		internal IEnumerable<ControlTracker> GetControls(HWNDWrapper window)
		{
			List<ControlTracker> controls = new List<ControlTracker>();
			// A linear scan over every key, compared with ==.
			foreach (Tuple<HWNDWrapper, string> tuple in this.collection.Keys)
			{
				if (tuple.Item1 == window)
				{
					controls.Add(this.collection[tuple]);
				}
			}
			return controls;
		}

		internal IEnumerable<ControlTracker> GetControls()
		{
			// This is the live Values view, not a copy. Adding or removing entries while a caller
			// enumerates it makes the enumeration throw.
			return this.collection.Values;
		}

		public override string ToString()
        {
			StringBuilder sb = new StringBuilder();
            foreach (Tuple<HWNDWrapper, string> item in this.collection.Keys)
            {
				sb.Append($"HWND: {item.Item1}, Control: {item.Item2}\n");
            }
			return sb.ToString();
        }
		#endregion
	}
	#endregion
}
