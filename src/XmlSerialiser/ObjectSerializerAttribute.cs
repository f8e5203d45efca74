/*
 * Marks a property for the XmlSerialiser code. Created without arguments, it allows editing and
 * serialisation, while CanEndUserEditThis stays false until set.
 */
using System;

namespace XmlSerialiser
{
    /// <summary>
    /// A property that has this attribute will be serialised if DontSerialize = false
    /// </summary>
    public class ObjectSerializerAttribute: Attribute
    {
        public bool CanEdit { get; set; }
        public bool DontSerialize { get; set; }

        /// <summary>
        /// Hides the permision and dontserialise properties from the end user
        /// </summary>
        public bool CanEndUserEditThis { get; set; }

        public ObjectSerializerAttribute()
        {
            CanEdit = true;
            DontSerialize = false;
        }
    }
}
