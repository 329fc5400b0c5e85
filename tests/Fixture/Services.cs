/*
 * Fixture code that the analysis tests read: a class marked with MarkerAttribute and CodeRule
 * attributes, whose methods build a Square through its nested builder, assign and box a static
 * counter, clear a list and branch in a switch.
 */
using Fixture.Shapes;
using ObveVio.Attributes;

namespace Fixture.Services
{
    [Marker]
    [CodeRule("warnif count > 0 from m in Application.Methods where m.IsCalling(\"Fixture.Shapes.IShape.Area()\") select m", IsCriticalRule = true, DisplayListInReport = false)]
    public class Registry
    {
        internal static int s_Count;
        private readonly System.Collections.Generic.List<Circle> m_Circles = new System.Collections.Generic.List<Circle>();

        public object Register(double side)
        {
            // EngineTests expects Register to be listed among the methods assigning s_Count and to
            // change type state.
            s_Count = s_Count + 1;
            IShape shape = new Square.Builder().Build(side);
            // Casting the int to object boxes it, so EngineTests expects Registry to be reported
            // as using boxing.
            object boxed = s_Count;
            return shape.Area() + (int)boxed;
        }

        [CodeRule("from f in Application.Fields where f.IsStatic select f")]
        public int Count => s_Count;

        public void Reset()
        {
            // CompareTests builds a second version where this call becomes
            // m_Circles.Contains(null).
            m_Circles.Clear();
        }

        public static string Kind(int sides)
        {
            // There are three flat cases and no nested branches, so EngineTests expects a nesting
            // depth of 1 for Kind.
            switch (sides)
            {
                case 0: return "circle";
                case 1: return "line";
                case 2: return "angle";
            }
            return "polygon";
        }
    }
}
