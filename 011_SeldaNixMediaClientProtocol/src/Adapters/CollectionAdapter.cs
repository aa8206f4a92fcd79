/*
 * Static extension helpers copy items between model sequences and protobuf repeated or map fields,
 * running a caller-supplied convertor on each item. Each method appends to the destination it is
 * given; it never creates or clears it. When the source, destination or convertor is null, the
 * method returns silently without copying anything. The map overloads also drop duplicates: when
 * filling a map they compare hash codes, and when reading one they use the destination's Contains.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    internal static class CollectionAdapter
    {
        /// <summary>
        /// Items are appended in source order, so any entries already in protoItems stay ahead of
        /// the new ones.
        /// </summary>
        public static void ModelToProto<TModel, TProto>(this IEnumerable<TModel> modelItems,
                                             RepeatedField<TProto> protoItems, Func<TModel, TProto> convertor)
        {
            if (modelItems != null && protoItems != null && convertor != null)
            {
                foreach (var item in modelItems)
                {
                    protoItems.Add(convertor(item));
                }
            }
        }

        public static void ProtoToModel<TProto, TModel>(this IEnumerable<TProto> protoItems,
                                             List<TModel> modelItems, Func<TProto, TModel> convertor)
        {
            if (modelItems != null && protoItems != null && convertor != null)
            {
                foreach (var item in protoItems)
                {
                    modelItems.Add(convertor(item));
                }
            }
        }

        public static void ModelToProto<TModel, TProto>(this IEnumerable<TModel> modelItems,
                                             MapField<int, TProto> protoItems, Func<TModel, TProto> convertor)
        {
            if (modelItems != null && protoItems != null && convertor != null)
            {
                foreach (var item in modelItems)
                {
                    // The key is the item's own hash code, so items with equal hash codes share
                    // one key. Only the first one reached is converted and stored, which also
                    // keeps MapField.Add from meeting an existing key.
                    var key = item.GetHashCode();
                    if (!protoItems.ContainsKey(key))
                    {
                        protoItems.Add(key, convertor(item));
                    }
                }
            }
        }

        public static void ProtoToModel<TProto, TModel>(this IEnumerable<KeyValuePair<int, TProto>> protoItems,
                                             ICollection<TModel> modelItems, Func<TProto, TModel> convertor)
        {
            if (modelItems != null && protoItems != null && convertor != null)
            {
                foreach (var item in protoItems)
                {
                    // The convertor runs for every entry, even one whose result is then dropped
                    // because an equal value is already present.
                    var value = convertor(item.Value);
                    if (!modelItems.Contains(value))
                    {
                        modelItems.Add(value);
                    }
                }
            }
        }
    }
}
