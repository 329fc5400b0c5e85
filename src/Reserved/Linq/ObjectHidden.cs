/*
 * Declares ObjectHidden, a sealed class with no members at all.
 */
namespace ObveVio.Reserved.Linq
{
    public sealed class ObjectHidden
    {

    }
}
