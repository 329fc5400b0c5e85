using Fixture.Shapes;

namespace Fixture.Services
{
    [Marker]
    public class Registry
    {
        internal static int s_Count;

        public object Register(double side)
        {
            s_Count = s_Count + 1;
            IShape shape = new Square.Builder().Build(side);
            object boxed = s_Count;
            return shape.Area() + (int)boxed;
        }
    }
}
