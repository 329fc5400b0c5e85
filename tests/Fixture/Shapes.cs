/*
 * Fixture shapes for the analysis and compare tests: an interface, an abstract base that
 * implements it, two derived shapes with nested types, and an attribute. CompareTests rebuilds an
 * edited copy of this file by exact text replacement, so the lines it matches must keep their
 * text.
 */
using System;

namespace Fixture.Shapes
{
    public interface IShape
    {
        double Area();
    }

    public abstract class ShapeBase : IShape
    {
        public abstract double Area();

        public override string ToString()
        {
            return Describe(Area());
        }

        protected static string Describe(object value)
        {
            return "Area " + value;
        }
    }

    public class Square : ShapeBase
    {
        private readonly double m_Side;

        public Square(double side)
        {
            m_Side = side;
        }

        public override double Area()
        {
            // CompareTests wraps this product in Math.Abs, so the IL of Area differs in its second
            // build.
            return m_Side * m_Side;
        }

        public class Builder
        {
            public Square Build(double side)
            {
                return new Square(side);
            }
        }
    }

    public sealed class Circle : ShapeBase
    {
        public double Radius;

        public override double Area()
        {
            return Math.PI * Radius * Radius;
        }

        public class Style
        {
            private string m_Color;

            public string Describe()
            {
                return "Color " + m_Color;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MarkerAttribute : Attribute
    {
    }
}
