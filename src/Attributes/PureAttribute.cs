using System;

namespace ObveVio.Attributes
{
    /// <summary>
    /// Represents an attribute specifying that the decorated method is pure.
    /// Pure code also means that the code is calling only other pure methods.
    /// Pure code also means that the code does not allocate any new aggregated references or return new aggreated references.
    /// Pure code also means that the code does not have side effects, e.g., it should not write to any static or externally shared non-local states.
    /// </summary>
    [CannotDecreaseVisibility]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : System.Attribute
    {
        /// <summary>
        /// <see cref="System.Attribute"/>
        /// </summary>
        [CannotDecreaseVisibility]
        public PureAttribute()
        {

        }
    }
}
