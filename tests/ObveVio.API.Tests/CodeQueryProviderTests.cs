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
        }
    }
}
