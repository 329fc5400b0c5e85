/*
 * On the first call, runs the static constructor of a type looked up by name in this assembly. A
 * volatile flag then makes every later call return at once.
 */
using System;

namespace ObveVio.ReservedLowLevel
{
    static class APIInitializer
    {
        private static volatile Boolean s_APIInitialized;

        internal static void EnsureAPIInitialized()
        {
            if (s_APIInitialized)
                return;

            Type type = typeof(APIInitializer).Assembly.GetType("ObveVio.NDependServicesProvider");
            // RunClassConstructor runs a static constructor at most once, so two threads that both
            // pass the flag check do not run it twice.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);

            s_APIInitialized = true;
        }
    }
}
