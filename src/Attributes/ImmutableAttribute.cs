using System;

namespace ObveVio.Attributes
{
    /// <summary>
    /// Represents an attribute that instances of the decorated type should never change after this instance has finished initialization.
    /// Implications include: 
    /// You shall never call any methods (except for known pure methods) on any fields decorated with this attribute or on
    /// the instance of this type.You shall never allow such fields or such instances to escape your methods via parameters, returns,
    /// exceptions, or pointer-shares-address instructions (like ldind.ref, etc).You also shall not assign to such fields or
    /// share their address only inside the constructor.Inside lambdas inside a constructor the implication applies, since the compiler could
    /// generate nested classes. Sharing such references to fields between threads is also restricted by this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class ImmutableAttribute : System.Attribute
    {
        /// <summary>
        /// <see cref="System.Attribute"/>
        /// </summary>
        [CannotDecreaseVisibility]
        public ImmutableAttribute()
        {

        }
    }
}
