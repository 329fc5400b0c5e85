/*
 * Exercises the code-query sequence extensions on the shared analysed fixture. The extensions
 * covered are name, regex and wildcard filters; usage, derivation, creation and field-assignment
 * filters with their depth metrics; FillIterative; duplicate-keeping set helpers; name-match
 * helpers; and namespace projections. Most assertions compare sorted simple names through Names,
 * so they do not depend on enumeration order and they keep duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;
using ObveVio.Helpers;
using ObveVio.Reserved.CQLinq;
using Xunit;

namespace ObveVio.API.Tests
{
    public class SequenceTests
    {
        private static IEnumerable<IType> Types => Analysed.CodeBase.Application.Types;

        /// <summary>
        /// Sorting makes the comparison independent of enumeration order, and duplicate names are
        /// kept so counts still show.
        /// </summary>
        private static string[] Names<T>(IEnumerable<T> elements) where T : ICodeElement => elements.Select(e => e.Name).OrderBy(n => n).ToArray();

        [Fact]
        public void WithNameFiltersOnBothPaths()
        {
            string[] few = { "Circle", "Nope" };
            // A short and a long list of extra names: the test expects the same result from each.
            // Apart from Circle, no name in either list matches a type.
            string[] many = { "Circle", "A", "B", "C", "D", "E", "F", "G" };
            Assert.Equal(new[] { "Square" }, Names(Types.WithName("Square")));
            Assert.Equal(new[] { "Circle", "Square" }, Names(Types.WithNameIn("Square", few)));
            Assert.Equal(new[] { "Circle", "Square" }, Names(Types.WithNameIn("Square", many)));
            // Only Square and Circle are removed, hence the count minus 2.
            Assert.Equal(Types.Count() - 2, Types.WithNameNotIn("Square", few).Count());
            Assert.Equal(Types.Count() - 2, Types.WithNameNotIn("Square", many).Count());
        }

        [Fact]
        public void LikeFiltersMatchCaseInsensitivelyAndRefuseBadPatterns()
        {
            // The pattern matches case-insensitively and only anchors the start, so the nested
            // Square+Builder matches too.
            Assert.Equal(new[] { "Square", "Square+Builder" }, Names(Types.WithNameLike("^sQuArE")));
            ArgumentException refused = Assert.Throws<ArgumentException>(() => Types.WithNameLike("(unclosed"));
            // An invalid regex is refused with a message that starts with the method name.
            Assert.StartsWith("WithNameLike()", refused.Message);
            // The predicate form gives the same case-insensitive match: "SHAPE" matches IShape.
            Assert.True("SHAPE".ToNameLikePredicate()(Analysed.Type("Fixture.Shapes.IShape")));
        }

        [Fact]
        public void WildcardFiltersMatchWholeNames()
        {
            // Each pattern adds its matches. "Nothing" matches no type, so only the two names
            // containing Shape remain.
            Assert.Equal(new[] { "IShape", "ShapeBase" }, Names(Types.WithNameWildcardMatchIn("*Shape*", "Nothing")));
            Assert.DoesNotContain(Types.WithNameWildcardMatchNotIn("S*", "C*"), t => t.Name.StartsWith("S") || t.Name.StartsWith("C"));
            // A wildcard pattern must cover the whole name, so "quare" without a star matches
            // nothing, not even Square.
            Assert.Empty(Types.WithNameWildcardMatch("quare"));
            // A null pattern inside the list, or a null list, is refused.
            Assert.Throws<ArgumentNullException>(() => Types.WithNameWildcardMatchIn("*", "a", null));
            Assert.Throws<ArgumentNullException>(() => Types.WithNameWildcardMatchNotIn(null));
        }

        [Fact]
        public void FullNameAndSimpleNameFilters()
        {
            Assert.Equal(new[] { "Registry" }, Names(Types.WithFullName("Fixture.Services.Registry")));
            Assert.Equal(2, Analysed.CodeBase.Methods.WithSimpleNameIn("Build", "Register").Count());
            // Four Area() methods match across the Shapes types, and their simple names repeat.
            Assert.Equal(new[] { "Area()", "Area()", "Area()", "Area()" }, Names(Analysed.CodeBase.Application.Methods.WithFullNameWildcardMatch("Fixture.Shapes.*.Area()")));
        }

        [Fact]
        public void ExceptThirdPartyAndSameElements()
        {
            IType square = Analysed.Type("Fixture.Shapes.Square");
            IType circle = Analysed.Type("Fixture.Shapes.Circle");
            Assert.All(Analysed.CodeBase.Types.ExceptThirdParty(), t => Assert.False(t.IsThirdParty));
            // Order and repeats are ignored, and only the set of distinct elements is compared.
            Assert.True(new[] { square, circle, square }.ContainsSameCodeElementsThan(new[] { circle, square }));
            Assert.False(new[] { square, circle }.ContainsSameCodeElementsThan(new[] { square }));
        }

        [Fact]
        public void FillIterativeGivesEachElementItsStep()
        {
            IMethod register = Analysed.Method("Fixture.Services.Registry.Register(Double)");
            // The start set is step 0, and each application of the function reaches the next step:
            // Register 0, Builder.Build 1, Square constructor 2, ShapeBase constructor 3. The
            // largest step, 3, is MaxValue.
            ICodeMetric<IMethod, ushort> steps = new[] { register }.FillIterative(methods => methods.SelectMany(m => m.MethodsCalled));
            Assert.Equal((ushort)0, steps[register]);
            Assert.Equal((ushort)1, steps[Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)")]);
            Assert.Equal((ushort)2, steps[Analysed.Method("Fixture.Shapes.Square..ctor(Double)")]);
            Assert.Equal((ushort)3, steps[Analysed.Method("Fixture.Shapes.ShapeBase..ctor()")]);
            Assert.Equal((ushort)3, steps.MaxValue);
        }

        [Fact]
        public void UsageFiltersAndTheirDepths()
        {
            IMethod register = Analysed.Method("Fixture.Services.Registry.Register(Double)");
            IMethod build = Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)");
            IMethod ctor = Analysed.Method("Fixture.Shapes.Square..ctor(Double)");
            IEnumerable<IMethod> methods = Analysed.CodeBase.Application.Methods;
            // UsedBy keeps only direct callees of Register. Within Square+Builder these are its
            // constructor and Build.
            Assert.Equal(new[] { ".ctor()", "Build(Double)" }, Names(methods.UsedBy(register).Where(m => m.ParentType.Name == "Square+Builder")));
            Assert.DoesNotContain(ctor, methods.UsedBy(register));
            Assert.Contains(ctor, methods.IndirectlyUsedBy(register));
            // Depth counts call hops from Register: Build is 1 hop away, and the Square
            // constructor, reached through Build, is 2.
            ICodeMetric<IMethod, ushort> depths = methods.DepthOfIsUsedBy(register);
            Assert.Equal((ushort)1, depths[build]);
            Assert.Equal((ushort)2, depths[ctor]);
            // Using works in the other direction: only Build calls the constructor directly, and
            // Register reaches it in 2 hops.
            Assert.Equal(new[] { build }, methods.Using(ctor));
            Assert.Equal((ushort)2, methods.DepthOfIsUsing(ctor)[register]);
            Assert.Contains(register, methods.IndirectlyUsing(ctor));
        }

        [Fact]
        public void ImplementInTheApiAgreesWithImplementAny()
        {
            IType shape = Analysed.Type("Fixture.Shapes.IShape");
            // ThatImplement with one interface gives the same result as ThatImplementAny with a
            // one-element list. ShapeBase and both shapes derived from it are included.
            Assert.Equal(Names(Types.ThatImplementAny(new[] { shape })), Names(Types.ThatImplement(shape)));
            Assert.Equal(new[] { "Circle", "ShapeBase", "Square" }, Names(Types.ThatImplement(shape)));
        }

        [Fact]
        public void DeriveFromAndDirectlyDeriveFrom()
        {
            IType shapeBase = Analysed.Type("Fixture.Shapes.ShapeBase");
            IType obj = shapeBase.BaseClass;
            Assert.Equal(new[] { "Circle", "Square" }, Names(Types.ThatDeriveFrom(shapeBase)));
            // Square derives from ShapeBase, not directly from ShapeBase's base class, so it shows
            // up only in the indirect filter, at depth 2.
            Assert.DoesNotContain(Types.ThatDirectlyDeriveFrom(obj), t => t.Name == "Square");
            Assert.Contains(Types.ThatDeriveFrom(obj), t => t.Name == "Square");
            Assert.Equal((ushort)2, Types.DepthOfDeriveFrom(obj)[Analysed.Type("Fixture.Shapes.Square")]);
        }

        [Fact]
        public void AssignFieldAndCreateA()
        {
            IEnumerable<IMethod> methods = Analysed.CodeBase.Application.Methods;
            IField side = Analysed.CodeBase.Fields.Single(f => f.Name == "m_Side");
            IType square = Analysed.Type("Fixture.Shapes.Square");
            // Only the Square constructor assigns m_Side, and only Build creates a Square.
            Assert.Equal(new[] { ".ctor(Double)" }, Names(methods.ThatAssignField(side)));
            Assert.Equal(new[] { "Build(Double)" }, Names(methods.ThatCreateA(square)));
            // Register reaches a Square creation in 2 hops (through Build) and an m_Side
            // assignment in 3 hops (through Build and the constructor).
            Assert.Equal((ushort)2, methods.DepthOfCreateA(square)[Analysed.Method("Fixture.Services.Registry.Register(Double)")]);
            Assert.Equal((ushort)3, methods.DepthOfAssignField(side)[Analysed.Method("Fixture.Services.Registry.Register(Double)")]);
        }

        [Fact]
        public void ReturnTypeAndFieldType()
        {
            IType square = Analysed.Type("Fixture.Shapes.Square");
            IType doubleType = Analysed.CodeBase.Fields.Single(f => f.Name == "m_Side").FieldType;
            Assert.Equal(new[] { "Build(Double)" }, Names(Analysed.CodeBase.Methods.WithReturnType(square)));
            Assert.Equal(new[] { "m_Side", "Radius" }, Names(Analysed.CodeBase.Fields.WithFieldTypeIn(new[] { doubleType, square })));
        }

        [Fact]
        public void SetHelpersKeepTheSequenceDuplicates()
        {
            var set = new HashSet<string> { "a", "b" };
            // Each result keeps the repeats from the sequence argument. Intersect gives b twice,
            // and Union gives the set's items followed by sequence items the set lacks, with c
            // repeated.
            Assert.Equal(new[] { "b", "b" }, set.Intersect(new[] { "b", "c", "b" }));
            Assert.Equal(new[] { "a", "b", "c", "c" }, set.Union(new[] { "c", "a", "c" }));
            Assert.Equal(new[] { "c", "c" }, new[] { "c", "a", "c" }.Except(set));
        }

        [Fact]
        public void MatchHelpersRefuseWildcards()
        {
            // MatchType returns an exact name unchanged and refuses a wildcard. AllowNoMatch
            // returns the text unchanged, even with a wildcard.
            Assert.Equal("Fixture.Shapes.Square", "Fixture.Shapes.Square".MatchType());
            Assert.Throws<ArgumentException>(() => "Fixture.*".MatchType());
            Assert.Equal("Fixture.*", "Fixture.*".AllowNoMatch());
        }

        [Fact]
        public void ProjectionsOfOneNamespace()
        {
            IPackage services = Analysed.CodeBase.Packages.Single(p => p.Name == "Fixture.Services");
            // The package is listed twice. The projections are expected to name each child only
            // once.
            var packages = new[] { services, services };
            Assert.Equal(new[] { "Registry" }, Names(packages.ChildTypes()));
            Assert.Equal(new[] { ".ctor()", "get_Count()", "Kind(Int32)", "Register(Double)", "Reset()" }, Names(packages.ChildMethods()));
            Assert.Equal(new[] { "m_Circles", "s_Count" }, Names(packages.ChildFields()));
            Assert.Equal(new[] { "Fixture" }, Names(packages.ParentAssemblies()));
            // Going from the child methods back up gives the single package again.
            Assert.Equal(new[] { "Fixture.Services" }, Names(packages.ChildMethods().ParentPackages()));
        }
    }
}
