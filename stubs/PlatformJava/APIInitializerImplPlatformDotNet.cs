// Stand-in for the product's engine: the platform initializer. The stand-in has no platform to set
// up, so InitJava does nothing.
namespace ObveVio.Platform.HigherLevel
{
    internal sealed class APIInitializerImplPlatformDotNet : NDependServicesProvider.IAPIInitializerPlatformDotNet
    {
        public void InitJava()
        {
        }
    }
}
