using System;

namespace Boomlagoon.JSON
{
    /// <summary>
    ///		The type of a JSONValue
    /// </summary>
    public enum JSONValueType
    {
        /// <summary>
        /// String is 0, so it is the default.
        /// </summary>
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
