/*
 * Orders layout view models by media stream index and places null before any instance. Both
 * arguments must be VideoLayoutViewModel or null, or the cast throws.
 */
using System;
using System.Collections;
using SeldaNix.MediaClient.WPF.ViewModels;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public class StreamComparer : IComparer
   {
      public int Compare(object x, object y)
      {
         VideoLayoutViewModel firstObject = (VideoLayoutViewModel)x;
         VideoLayoutViewModel secondObject = (VideoLayoutViewModel)y;

         if (object.ReferenceEquals(firstObject, secondObject))
         {
            return 0;
         }

         if (firstObject is null)
         {
            return -1;
         }

         if (secondObject is null)
         {
            return 1;
         }

         // For example, indices 2 and 5 give a negative result, and equal indices give zero.
         return firstObject.MediaStreamIndex.CompareTo(secondObject.MediaStreamIndex);
      }
   }
}
