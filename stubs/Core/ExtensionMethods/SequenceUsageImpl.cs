// Stand-in for the product's engine: the sequence usage filters, on the code model's interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using NDepend.Core.CodeModel;
using ObveVio.CodeModel;

namespace NDepend.Core.ExtensionMethods
{
    internal sealed class SequenceUsageImpl : ExtensionMethodsSequenceUsage.IExtensionMethodsSequenceUsage
    {
        public IEnumerable<TUsed> UsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser
        {
            List<TUser> users = codeElementsUser.ToList();
            return codeElementsUsed.Where(used => users.Any(user => user.IsUsing(used))).ToList();
        }

        public IEnumerable<TUsed> UsedByAll<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser
        {
            List<TUser> users = codeElementsUser.ToList();
            return codeElementsUsed.Where(used => users.All(user => user.IsUsing(used))).ToList();
        }

        public IEnumerable<TUsed> IndirectlyUsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser
        {
            return DepthOfIsUsedByAny(codeElementsUsed, codeElementsUser).DefinitionDomain;
        }

        /// <summary>
        /// The shortest chain of uses from any user, 1 for a direct use. A chain goes on through
        /// the elements of the users' kind only (methods that call methods, types that use types).
        /// </summary>
        public ICodeMetric<TUsed, ushort> DepthOfIsUsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser
        {
            Dictionary<CodeElement, ushort> depths = Reach(codeElementsUser.Cast<CodeElement>(), e => e.UsedClosure);
            return ToMetric(codeElementsUsed, used => depths.TryGetValue((CodeElement)(object)used, out ushort depth) ? depth : (ushort?)null);
        }

        public IEnumerable<TUser> UsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed
        {
            List<TUsed> useds = codeElementsUsed.ToList();
            return codeElementsUser.Where(user => useds.Any(used => user.IsUsing(used))).ToList();
        }

        public IEnumerable<TUser> UsingAll<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed
        {
            List<TUsed> useds = codeElementsUsed.ToList();
            return codeElementsUser.Where(user => useds.All(used => user.IsUsing(used))).ToList();
        }

        public IEnumerable<TUser> IndirectlyUsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed
        {
            return DepthOfIsUsingAny(codeElementsUser, codeElementsUsed).DefinitionDomain;
        }

        public ICodeMetric<TUser, ushort> DepthOfIsUsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed
        {
            HashSet<CodeElement> useds = codeElementsUsed.Cast<CodeElement>().ToHashSet();
            return ToMetric(codeElementsUser, user =>
            {
                ushort[] depths = Reach(new[] { (CodeElement)(object)user }, e => e.UsedClosure).Where(p => useds.Contains(p.Key)).Select(p => p.Value).ToArray();
                return depths.Length == 0 ? (ushort?)null : depths.Min();
            });
        }

        public IEnumerable<TTagged> TaggedWithAnyAttributes<TTagged>(IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) where TTagged : class, IAnnotationTarget
        {
            List<IType> attributes = typesAttribute.ToList();
            return codeElementsTagged.Where(e => attributes.Any(e.HasAnnotation)).ToList();
        }

        public IEnumerable<TTagged> TaggedWithAllAttributes<TTagged>(IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) where TTagged : class, IAnnotationTarget
        {
            List<IType> attributes = typesAttribute.ToList();
            return codeElementsTagged.Where(e => attributes.All(e.HasAnnotation)).ToList();
        }

        public IEnumerable<IType> ThatDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase)
        {
            return DepthOfDeriveFromAny(types, typesBase).DefinitionDomain;
        }

        public IEnumerable<IType> ThatDirectlyDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase)
        {
            HashSet<IType> bases = typesBase.ToHashSet();
            return types.Where(t => t.BaseClass != null && bases.Contains(t.BaseClass)).ToList();
        }

        public ICodeMetric<IType, ushort> DepthOfDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase)
        {
            List<IType> bases = typesBase.ToList();
            return ToMetric(types, t => bases.Select(t.DepthOfDeriveFrom).Min());
        }

        public IEnumerable<IType> ThatImplementAny(IEnumerable<IType> types, IEnumerable<IType> interfaces)
        {
            List<IType> all = interfaces.ToList();
            return types.Where(t => all.Any(t.Implement)).ToList();
        }

        public IEnumerable<IType> ThatImplementAll(IEnumerable<IType> types, IEnumerable<IType> interfaces)
        {
            List<IType> all = interfaces.ToList();
            return types.Where(t => all.All(t.Implement)).ToList();
        }

        public IEnumerable<IMethod> ThatAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields)
        {
            List<IField> all = fields.ToList();
            return methods.Where(m => all.Any(m.AssignField)).ToList();
        }

        public IEnumerable<IMethod> ThatIndirectlyAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields)
        {
            return DepthOfAssignAnyFields(methods, fields).DefinitionDomain;
        }

        public ICodeMetric<IMethod, ushort> DepthOfAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields)
        {
            List<IField> all = fields.ToList();
            return DepthThroughCalls(methods, m => all.Any(m.AssignField));
        }

        public IEnumerable<IMethod> ThatCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
        {
            List<IType> all = typesCreated.ToList();
            return methods.Where(m => all.Any(m.CreateA)).ToList();
        }

        public IEnumerable<IMethod> ThatIndirectlyCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
        {
            return DepthOfCreateAny(methods, typesCreated).DefinitionDomain;
        }

        public ICodeMetric<IMethod, ushort> DepthOfCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
        {
            List<IType> all = typesCreated.ToList();
            return DepthThroughCalls(methods, m => all.Any(m.CreateA));
        }

        /// <summary>
        /// 1 for a method that does it itself, 2 for one that calls such a method, and so on.
        /// </summary>
        private static ICodeMetric<IMethod, ushort> DepthThroughCalls(IEnumerable<IMethod> methods, Func<IMethod, bool> doesIt)
        {
            return ToMetric(methods, method =>
            {
                if (doesIt(method))
                    return 1;
                Dictionary<CodeElement, ushort> called = Reach(new[] { (CodeElement)method }, e => ((IMethod)e).MethodsCalled.Cast<CodeElement>());
                ushort[] depths = called.Where(p => doesIt((IMethod)p.Key)).Select(p => (ushort)(p.Value + 1)).ToArray();
                return depths.Length == 0 ? (ushort?)null : depths.Min();
            });
        }

        /// <summary>
        /// Breadth-first walk from the starts: each element reached with the length of the
        /// shortest chain to it. Only elements of the starts' kinds are walked through.
        /// </summary>
        internal static Dictionary<CodeElement, ushort> Reach(IEnumerable<CodeElement> starts, Func<CodeElement, IEnumerable<CodeElement>> next)
        {
            var depths = new Dictionary<CodeElement, ushort>();
            List<CodeElement> current = starts.Where(s => s != null).ToList();
            HashSet<Type> kinds = current.Select(s => s.GetType()).ToHashSet();
            for (ushort depth = 1; current.Count > 0; depth++)
            {
                var reached = new List<CodeElement>();
                foreach (CodeElement element in current.SelectMany(next))
                {
                    if (depths.ContainsKey(element))
                        continue;
                    depths[element] = depth;
                    if (kinds.Contains(element.GetType()))
                        reached.Add(element);
                }
                current = reached;
            }
            return depths;
        }

        internal static ICodeMetric<T, ushort> ToMetric<T>(IEnumerable<T> elements, Func<T, ushort?> value) where T : class, ICodeElement
        {
            var metric = new CodeMetric<T, ushort>();
            foreach (T element in elements)
            {
                ushort? v = value(element);
                if (v.HasValue)
                    metric.Set(element, v.Value);
            }
            return metric;
        }
    }
}
