using System;
using System.IO;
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
            TextWriter before = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                var types = new QueryableImpl<IType>(CodeQueryProvider.Instance).Where(t => t.IsPublic).ToList();
                Assert.Empty(types);
            }
            finally
            {
                Console.SetOut(before);
            }
            Assert.Contains("Where", output.ToString());
        }
    }
}
