using System.Collections;
using System.Collections.Generic;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.ViewModels;

namespace SeldaNix.AppUI.Utilities.Widget
{
    /// <summary>
    /// Comparer class for sorting the Continous Presence items in order of main first then
    /// in order of their layout index, if thats not available then other layout items are added next etc
    /// </summary>
    public class ContinuousPresenceItemComparer : IComparer
    {
        private static readonly MediaStreamKey MainSreamKey = new MediaStreamKey(MediaStreamType.Remote, 0);
        private readonly List<string> guidsOrder;

        public ContinuousPresenceItemComparer(IReadOnlyList<string> guidsOrder)
        {
            // The list is copied, so later changes to the caller's list do not change the order
            // used by this comparer.
            this.guidsOrder = new List<string>(guidsOrder);
        }

        /// <summary>
        /// Default comparer for Continous Presence items, items are sorted primarily based on main and then based on layout index.
        /// </summary>
        public int Compare(object x, object y)
        {
            var itemA = x as MediaLayoutItemViewModel;
            var itemB = y as MediaLayoutItemViewModel;

            // are they the same
            if (itemA == itemB)
            {
                // same
                return 0;
            }

            // x needs to be after y
            if (itemA == null || !guidsOrder.Contains(itemA.ItemKey))
            {
                // Null items and items not in the order both sort after listed items. Two such
                // items compare as equal.
                return (itemB == null || !guidsOrder.Contains(itemB.ItemKey)) ? 0 : 1;
            }

            // y needs to be after x
            if (itemB == null || !guidsOrder.Contains(itemB.ItemKey))
            {
                return -1;
            }

            // Only SeldaNixViewModel items carry a stream key. For other types the
            // null-conditional makes the main-stream checks below false.
            var videoLayoutViewModel1 = itemA as SeldaNixViewModel;
            var videoLayoutViewModel2 = itemB as SeldaNixViewModel;
            // x needs to be before y
            if (videoLayoutViewModel1?.MediaStreamKey == MainSreamKey)
            {
                // The main stream goes first even if its key comes later in the order. This is
                // checked before the order indexes are used.
                return -1;
            }

            // x needs to be after y
            if (videoLayoutViewModel2?.MediaStreamKey == MainSreamKey)
            {
                return 1;
            }

            // Both keys are known to be in the list at this point, so IndexOf returns 0 or more.
            // With duplicate keys the first index is used.
            var aOrderIndex = guidsOrder.IndexOf(itemA.ItemKey);
            var bOrderIndex = guidsOrder.IndexOf(itemB.ItemKey);

            return aOrderIndex.CompareTo(bOrderIndex);
        }
    }

    /// <summary>
    /// Comparer class for sorting the Default Media items in order of their index in the given guid order,
    /// items that are not in that order are added last
    /// </summary>
    public class DefaultMediaItemsGuidComparer : IComparer
    {
        private readonly List<string> guidsOrder;

        public DefaultMediaItemsGuidComparer(IReadOnlyList<string> guidsOrder)
        {
            this.guidsOrder = new List<string>(guidsOrder);
        }

        public int Compare(object x, object y)
        {
            var itemA = x as MediaLayoutItemViewModel;
            var itemB = y as MediaLayoutItemViewModel;

            if (itemA == itemB)
            {
                // same
                return 0;
            }

            // Unlisted or null items go last. When both are unlisted, they compare as equal.
            if (itemA == null || !guidsOrder.Contains(itemA.ItemKey))
            {
                // x needs to be after y
                return (itemB == null || !guidsOrder.Contains(itemB.ItemKey)) ? 0 : 1;
            }

            if (itemB == null || !guidsOrder.Contains(itemB.ItemKey))
            {
                // y needs to be after x
                return -1;
            }

            var aOrderIndex = guidsOrder.IndexOf(itemA.ItemKey);
            var bOrderIndex = guidsOrder.IndexOf(itemB.ItemKey);

            return aOrderIndex.CompareTo(bOrderIndex);
        }
    }

    /// <summary>
    /// Comparer class for sorting the Audio only layout items in order of active audio 
    /// </summary>
    public class AudionLayoutItemComparer : IComparer<MediaLayoutItemViewModel>
    {
        /// <summary>
        /// Comparer allows to put currently talking the last one at the collection 
        /// </summary>
        public int Compare(MediaLayoutItemViewModel x, MediaLayoutItemViewModel y)
        {
            // Items that are not audio layout items sort after all audio items.
            var valueX = x as AudioLayoutViewModel;
            var valueY = y as AudioLayoutViewModel;

            if (valueX == valueY)
            {
                //compearing same as same
                return 0;
            }

            if (valueX == null)
            {
                //x needs to be after y
                return 1;
            }

            if (valueY == null)
            {
                //y needs to be after x
                return -1;
            }

            // A talking participant sorts after a silent one. Two talking or two silent
            // participants compare equal, so with an unstable sort their relative order may
            // change.
            if (valueX.ParticipantIsTalking || valueY.ParticipantIsTalking)
            {
                // anything is before talking participant
                // it will stay on last positions

                if (valueX.ParticipantIsTalking && !valueY.ParticipantIsTalking)
                {
                    //current participant is the one who is talking, must be put on the end of collection
                    return 1;
                }

                if (!valueX.ParticipantIsTalking && valueY.ParticipantIsTalking)
                {
                    //alrady talking participant is put before y participant, does not matter which position they had before that
                    return -1;
                }
            }

            // by default
            return 0;
        }
    }

    /// <summary>
    /// This comparer will do comparison for VideoLayoutViewModel items and orders it by MediaStreamIndex property
    /// </summary>
    public class VideoLayoutItemComparer : IComparer<MediaLayoutItemViewModel>
    {
        public int Compare(MediaLayoutItemViewModel x, MediaLayoutItemViewModel y)
        {
            var valueX = x as VideoLayoutViewModel;
            var valueY = y as VideoLayoutViewModel;

            if (valueX == valueY)
            {
                //compearing same as same
                return 0;
            }

            // Unlike the audio comparer, items that are not video layout items sort first here,
            // ahead of all video tiles.
            if (valueX == null)
            {
                //x needs to be before y
                return -1;
            }

            if (valueY == null)
            {
                //y needs to be before x
                return 1;
            }

            // Video tiles are ordered by ascending stream index. Equal indexes compare as 0.
            return valueX.MediaStreamIndex.CompareTo(valueY.MediaStreamIndex); //comparing orders based on MediaStreamIndex
        }
    }
}
