/*
 * Checks two things. A LINQ query over QueryableImpl with CodeQueryProvider prints its expression
 * tree to the console and yields no elements. A reserved CQLinq method called directly throws,
 * with a message that names the helper to use instead.
 */
using System.Linq;
using ObveVio.CodeModel;
using ObveVio.Reserved.Linq;
using Xunit;

namespace ObveVio.API.Tests
{
    public class CodeQueryProviderTests
    {
        [Fact]
        public void TypedQueryPrintsItsTreeAndYieldsNothing()
        {
            string output = TestConsole.Run("", () => Assert.Empty(new QueryableImpl<IType>(CodeQueryProvider.Instance).Where(t => t.IsPublic).ToList()));
            Assert.Contains("Where", output);
            // A condition that mixes && and || is expected to print with the words AND and OR.
            output = TestConsole.Run("", () => Assert.Empty(new QueryableImpl<IType>(CodeQueryProvider.Instance).Where(t => t.IsPublic && t.IsClass || t.IsAbstract).ToList()));
            Assert.Contains(" AND ", output);
            Assert.Contains(" OR ", output);
        }

        [Fact]
        public void ReservedMethodOutsideAQueryStringNamesTheHelperToUse()
        {
            IMember member = Analysed.Method("Fixture.Shapes.Square.Area()");
            var thrown = Assert.Throws<System.NotImplementedException>(() => ObveVio.Reserved.CQLinq.ExtensionMethodsCQLinqNaming.FullNameLike(member, "Area"));
            Assert.Contains("ExtensionMethodsHelpers.ToMemberFullNameLikePredicate(", thrown.Message);
        }
    }
}
