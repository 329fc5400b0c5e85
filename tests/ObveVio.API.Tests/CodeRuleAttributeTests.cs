/*
 * Checks that CodeRuleAttribute rewrites IsCalling and IsCalledBy to IsUsing and IsUsedBy, keeps
 * its value and tagged node ID through ToXml and FromXml, and gives null for XML it does not
 * recognise.
 */
using ObveVio.Attributes;
using Xunit;

namespace ObveVio.API.Tests
{
    public class CodeRuleAttributeTests
    {
        [Fact]
        public void RewritesOldNamesAndRoundTripsThroughXml()
        {
            var rule = new CodeRuleAttribute("warnif count > 0 from m in Methods where m.IsCalling(\"A<B>\") && m.IsCalledBy(\"C\") select m")
            {
                Active = false,
                IsCriticalRule = true,
                TaggedCodeNodeID = 7,
            };
            Assert.Equal("warnif count > 0 from m in Methods where m.IsUsing(\"A<B>\") && m.IsUsedBy(\"C\") select m", rule.CodeRuleString);

            CodeRuleAttribute read = CodeRuleAttribute.FromXml(rule.ToXml());
            Assert.Equal(rule, read);
            Assert.Equal(7, read.TaggedCodeNodeID);
            Assert.Null(CodeRuleAttribute.FromXml("<Query>x</Query>"));
        }
    }
}
