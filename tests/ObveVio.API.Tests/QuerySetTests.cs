/*
 * Tests the tree of query groups that analysis extracts from attributes in the fixture code, and
 * the controller that edits such a tree. Each test starts from a fresh analysis so edits in one
 * test cannot reach another, and separate extractions are relied on to give separate trees. The
 * controller refuses edits to extracted items, and failed edits throw while leaving the tree
 * unchanged. Groups that hold notmycode queries define a narrowed code base view used by
 * JustMyCode queries.
 */
using System;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using Xunit;

namespace ObveVio.API.Tests
{
    public class QuerySetTests
    {
        /// <summary>
        /// Analyses the fixture again on each call; the tests treat each returned set as its own
        /// tree.
        /// </summary>
        private static IGroupOfGroups Extracted() => new[] { Analysed.FixturePath }.AnalyzeAssemblies().QueriesExtractedFromCode;

        /// <summary>
        /// Single throws unless exactly one query in the set mentions that method, so it also
        /// checks the extraction found it once.
        /// </summary>
        private static IQuery TypeRule(IGroupOfGroups set) => set.AllQueriesRecursive.Single(q => q.QueryString.Contains("IShape.Area()"));

        [Fact]
        public void QueriesExtractedFromCodeCarryTheAttribute()
        {
            IAnalysisResult analysed = new[] { Analysed.FixturePath }.AnalyzeAssemblies();
            // Extracted queries form a single group named after the assembly.
            IGroup group = Assert.Single(analysed.QueriesExtractedFromCode.ChildGroups);
            Assert.Equal("Fixture", group.Name);
            Assert.True(group.IsExtractedFromCode);
            Assert.Equal(2, group.ChildQueries.Count);
            IQuery query = TypeRule(group);
            Assert.Contains("m.IsUsing(\"Fixture.Shapes.IShape.Area()\")", query.QueryString);
            // The concrete query class is needed to read which code element the attribute was
            // attached to.
            var onProperty = (NDepend.Core.Query.Query)group.ChildQueries.Single(q => q != query);
            // The second query comes from an attribute on the Count property, so it is tagged with
            // the getter's unique ID.
            Assert.Equal(analysed.CodeBase.Methods.Single(m => m.FullName == "Fixture.Services.Registry.get_Count()").UniqueID, onProperty.TaggedCodeNodeID);
            // Extracted queries are critical and active rules that are not listed in the report.
            Assert.True(query.IsExtractedFromCode && query.IsCriticalRule && query.IsActive && !query.DisplayListInReport);
            Assert.Same(group, query.Parent);

            // Run against the analysed code base, the extracted rule finds a match and so counts
            // as violated.
            IQueryExecutionSuccessResult result = query.QueryString.Compile(Analysed.CodeBase).QueryCompiledSuccess.Execute().SuccessResult;
            Assert.True(result.IsARuleViolated);
        }

        [Fact]
        public void ControllerBuildsAndEditsASet()
        {
            IGroupOfGroups set = Extracted();
            IController controller = set.CreateQueriesController();
            Assert.Same(set, controller.RootParent);
            IQuery first = controller.CreateQuery(true, "Application.Types", true, true, false, false);
            IQuery second = controller.CreateQuery(true, "Application.Methods", true, true, false, false);
            IGroup group = controller.CreateGroup("Mine", true, true, new[] { first }, null);
            // DoAddGroup appends the new group after the extracted one.
            controller.DoAddGroup(group, set);
            controller.DoAddQuery(second, group);
            // Inserting a group that is already in the set moves it to the front rather than
            // adding a second copy.
            controller.DoInsertGroup(group, set, 0);
            controller.DoChangeGroupName(group, "Renamed");
            // The same move rule applies to queries: [first, second] becomes [second, first].
            controller.DoInsertQuery(second, group, 0);

            Assert.Equal(new[] { "Renamed", "Fixture" }, set.ChildGroups.Select(g => g.Name));
            Assert.Equal(new[] { second, first }, group.ChildQueries);
            Assert.Same(set, second.RootParent);
            // Two extracted queries plus the two new ones make 4, confirming the moves created no
            // duplicates.
            Assert.Equal(4, set.AllQueriesRecursive.Count);

            bool answer = true;
            // The confirmation prompts read a y or n answer from the console; "n" declines.
            TestConsole.Run("n\n", () => answer = controller.MessageBoxToDemandQueryDeletion(first));
            Assert.False(answer);
            TestConsole.Run("y\n", () => answer = controller.MessageBoxToDemandGroupDeletion(group));
            Assert.True(answer);
            controller.DoDeleteQuery(first);
            Assert.Equal(new[] { second }, group.ChildQueries);
            controller.DoDeleteGroup(group);
            Assert.Equal(new[] { "Fixture" }, set.ChildGroups.Select(g => g.Name));
        }

        [Fact]
        public void ControllerRefusesWhatTheRulesForbid()
        {
            IGroupOfGroups set = Extracted();
            IController controller = set.CreateQueriesController();
            IGroup extractedGroup = set.GetGroupAt(0);
            IQuery extracted = TypeRule(set);
            // Extracted items are read-only: they cannot be deleted, deactivated, renamed or given
            // new queries.
            Assert.False(controller.CanDeleteQuery(extracted, out string reason));
            Assert.NotNull(reason);
            Assert.False(controller.CanChangeQueryActivation(extracted, out _));
            Assert.False(controller.CanChangeGroupName(extractedGroup, out _));
            Assert.False(controller.CanInsertQueryUnder(extractedGroup, out _));
            // The Do methods throw when asked for a forbidden edit instead of returning false.
            Assert.Throws<InvalidOperationException>(() => controller.DoDeleteGroup(extractedGroup));

            IGroup group = controller.CreateGroup("Mine", true, true, null, null);
            controller.DoAddGroup(group, set);
            Assert.True(controller.CanSetGroupName(group, "Other", out _));
            // A name made only of whitespace counts as empty and is refused with a reason saying
            // so.
            Assert.False(controller.CanSetGroupName(group, " ", out reason));
            Assert.Contains("empty", reason);
        }

        [Fact]
        public void BadIndexAndGroupUnderItsOwnGroupLeaveTheSetAsItWas()
        {
            IGroupOfGroups set = Extracted();
            IController controller = set.CreateQueriesController();
            IQuery query = controller.CreateQuery(true, "Application.Types", true, true, false, false);
            IGroup child = controller.CreateGroup("Child", true, true, null, null);
            IGroup group = controller.CreateGroup("Mine", true, true, new[] { query }, new[] { child });
            controller.DoAddGroup(group, set);

            // A negative index is rejected before the set is touched.
            Assert.Throws<ArgumentOutOfRangeException>(() => set.MoveGroupToIndex(-1, group));
            Assert.Throws<ArgumentOutOfRangeException>(() => controller.DoInsertQuery(query, child, -1));
            // Placing a group under its own child would make a cycle, so it is refused.
            InvalidOperationException underItself = Assert.Throws<InvalidOperationException>(() => controller.DoInsertGroup(group, child, 0));
            Assert.Contains("under itself", underItself.Message);

            // After the three failed edits the order, the query's parent and the child's root are
            // all unchanged.
            Assert.Equal(new[] { "Fixture", "Mine" }, set.ChildGroups.Select(g => g.Name));
            Assert.Same(group, query.Parent);
            Assert.Same(set, child.RootParent);
        }

        [Fact]
        public void ObjectsOfAnotherSetAreNotUnderTheRoot()
        {
            IController controller = Extracted().CreateQueriesController();
            IGroupOfGroups other = Extracted();
            // A group from a separate extraction is not under this controller's root, and a reason
            // is given.
            Assert.False(controller.IsUnderRootParent(other.GetGroupAt(0), out string reason));
            Assert.NotNull(reason);
            Assert.False(controller.IsUnderRootParent(other.GetGroupAt(0).GetQueryAt(0), out _));
            Assert.True(controller.IsUnderRootParent(controller.RootParent.GetGroupAt(0), out _));
            // Another set's root cannot receive groups through this controller.
            Assert.False(controller.CanInsertGroupUnder(other, out _));
        }

        [Fact]
        public void CloneDeepGivesAnEqualSeparateTree()
        {
            IGroupOfGroups set = Extracted();
            // The clone is a new tree whose queries equal the originals but are distinct objects
            // rooted at the clone.
            IGroupOfGroups clone = set.CloneDeep();
            IQuery original = TypeRule(set);
            IQuery copy = TypeRule(clone);
            Assert.NotSame(original, copy);
            Assert.True(copy.EqualsTo(original));
            Assert.Same(clone, copy.RootParent);
            // Changing the copy's activation makes it differ from the original and leaves the
            // original active.
            copy.SetIsActive(false);
            Assert.False(copy.EqualsTo(original));
            Assert.True(original.IsActive);
        }

        [Fact]
        public void NotMyCodeQueriesDefineJustMyCode()
        {
            IGroupOfGroups set = Extracted();
            IController controller = set.CreateQueriesController();
            IGroup sub = controller.CreateGroup("Sub", true, true, new[] { controller.CreateQuery(true, "Application.Types", true, true, false, false) }, null);
            // A notmycode query excludes from JustMyCode the types it selects; here those whose
            // names match "Builder".
            IGroup group = controller.CreateGroup("JustMyCode", true, true, new[] { controller.CreateQuery(true, "notmycode from t in Application.Types where t.NameLike(\"Builder\") select t", true, true, false, false) }, new[] { sub });
            controller.DoAddGroup(group, set);

            // The count includes the query in the sub-group, so AllQueriesRecursive walks nested
            // groups.
            Assert.Equal(2, group.AllQueriesRecursive.Count);
            // The view is built from the notmycode queries in this group: Square+Builder is left
            // out while Square stays.
            ICodeBaseView justMyCode = group.ComputeJustMyCode(Analysed.CodeBase);
            Assert.False(justMyCode.Contains(Analysed.Type("Fixture.Shapes.Square+Builder")));
            Assert.True(justMyCode.Contains(Analysed.Type("Fixture.Shapes.Square")));

            IQueryCompiledSuccess query = "from t in JustMyCode.Types select t".Compile(Analysed.CodeBase).QueryCompiledSuccess;
            Assert.True(query.RelyOnJustMyCode);
            Assert.Equal(KindOfCodeQueryExpression.JustMyCodeDefinition, group.GetQueryAt(0).QueryString.Compile(Analysed.CodeBase).KindOfCodeQueryExpression);
            // Executed against the narrowed view, a JustMyCode query does not see the excluded
            // type.
            Assert.DoesNotContain(query.Execute(justMyCode).SuccessResult.MatchedCodeElements, e => e.Name == "Square+Builder");
            // Executed with no view, the same query still matches Square+Builder, so the group's
            // exclusion applies only when its view is passed.
            Assert.Contains(query.Execute().SuccessResult.MatchedCodeElements, e => e.Name == "Square+Builder");
        }
    }
}
