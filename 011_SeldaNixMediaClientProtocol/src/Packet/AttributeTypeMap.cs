using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// Maps the types of this assembly that derive from <typeparamref name="TBase"/> to their <typeparamref name="TAttribute"/> annotation.
    /// </summary>
    /// <typeparam name="TBase">The base type of the mapped types.</typeparam>
    /// <typeparam name="TAttribute">The attribute type used for the mapping.</typeparam>
    public class AttributeTypeMap<TBase, TAttribute> where TAttribute : Attribute
    {
        #region Public Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="AttributeTypeMap{TBase, TAttribute}"/> class by scanning the executing assembly.
        /// </summary>
        public AttributeTypeMap()
        {
            // The map is filled only here and is only read afterwards, so lookups take no lock.
            attrMap = new Dictionary<Type, TAttribute>();

            // Only the assembly holding this class is scanned, so types from other assemblies are
            // never mapped even if they derive from TBase.
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                // only consider types derived from the base type...
                if (!typeof(TBase).IsAssignableFrom(type))
                {
                    continue;
                }

                // Inherited attributes are not considered, so a derived type is mapped only when
                // it carries the attribute itself.
                foreach (object customAttribute in type.GetCustomAttributes(typeof(TAttribute), false))
                {
                    TAttribute attribute = customAttribute as TAttribute;
                    if (attribute == null)
                    {
                        continue;
                    }

                    // each attribute may only be registered once...
                    if (attrMap.ContainsValue(attribute))
                    {
                        // Attribute equality compares field values, so two types annotated with
                        // equal arguments collide and abort the whole scan.
                        throw new ArgumentException($"Attribute {attribute} is already registered!");
                    }

                    attrMap.Add(type, attribute);
                    // Only the first matching attribute on a type is registered.
                    break;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Finds the attribute registered for the type of the specified object.
        /// </summary>
        /// <param name="obj">The object instance.</param>
        /// <returns>Returns the matching attribute or the default value if none was found.</returns>
        public TAttribute FindAttribute(TBase obj)
        {
            Type type = obj != null ? obj.GetType() : null;

            // A null object or an unmapped type yields null, the default for an attribute type.
            if ((type == null) || !attrMap.ContainsKey(type))
            {
                return default(TAttribute);
            }

            return attrMap[type];
        }

        /// <summary>
        /// Finds the first type whose attribute matches the specified predicate.
        /// </summary>
        /// <param name="predicate">The attribute predicate.</param>
        /// <returns>Returns the matching type or null if none was found.</returns>
        public Type FindType(Predicate<TAttribute> predicate)
        {
            if (predicate == null)
            {
                return null;
            }

            // With no match the default pair is returned, whose Key is null. Dictionary order is
            // not defined, so when several attributes match, which type comes back is not defined
            // either.
            return attrMap.FirstOrDefault(x => predicate(x.Value)).Key;
        }

        #endregion

        #region Private Members

        private readonly Dictionary<Type, TAttribute> attrMap;

        #endregion
    }
}
