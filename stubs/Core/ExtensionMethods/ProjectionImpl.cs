// Stand-in for the product's engine: the children and parents of sequences of code elements,
// distinct, in their order of first appearance.
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;

namespace NDepend.Core.ExtensionMethods
{
    internal sealed class ProjectionImpl : ExtensionMethodsProjection.IExtensionMethodsProjection
    {
        public IEnumerable<IPackage> ChildPackages(IEnumerable<IProject> assemblies) => assemblies.SelectMany(a => a.ChildPackages).Distinct().ToList();
        public IEnumerable<IType> ChildTypes(IEnumerable<IProject> assemblies) => assemblies.SelectMany(a => a.ChildTypes).Distinct().ToList();
        public IEnumerable<IMethod> ChildMethods(IEnumerable<IProject> assemblies) => assemblies.SelectMany(a => a.ChildMethods).Distinct().ToList();
        public IEnumerable<IField> ChildFields(IEnumerable<IProject> assemblies) => assemblies.SelectMany(a => a.ChildFields).Distinct().ToList();
        public IEnumerable<IProject> ParentAssemblies(IEnumerable<IPackage> namespaces) => namespaces.Select(n => n.ParentProject).Distinct().ToList();
        public IEnumerable<IType> ChildTypes(IEnumerable<IPackage> namespaces) => namespaces.SelectMany(n => n.ChildTypes).Distinct().ToList();
        public IEnumerable<IMethod> ChildMethods(IEnumerable<IPackage> namespaces) => namespaces.SelectMany(n => n.ChildMethods).Distinct().ToList();
        public IEnumerable<IField> ChildFields(IEnumerable<IPackage> namespaces) => namespaces.SelectMany(n => n.ChildFields).Distinct().ToList();
        public IEnumerable<IProject> ParentAssemblies(IEnumerable<IType> types) => types.Select(t => t.ParentProject).Distinct().ToList();
        public IEnumerable<IPackage> ParentPackages(IEnumerable<IType> types) => types.Select(t => t.ParentPackage).Distinct().ToList();
        public IEnumerable<IMethod> ChildMethods(IEnumerable<IType> types) => types.SelectMany(t => t.MethodsAndContructors).Distinct().ToList();
        public IEnumerable<IField> ChildFields(IEnumerable<IType> types) => types.SelectMany(t => t.Fields).Distinct().ToList();
        public IEnumerable<IProject> ParentAssemblies(IEnumerable<IMethod> methods) => methods.Select(m => m.ParentProject).Distinct().ToList();
        public IEnumerable<IPackage> ParentPackages(IEnumerable<IMethod> methods) => methods.Select(m => m.ParentPackage).Distinct().ToList();
        public IEnumerable<IType> ParentTypes(IEnumerable<IMethod> methods) => methods.Select(m => m.ParentType).Distinct().ToList();
        public IEnumerable<IProject> ParentAssemblies(IEnumerable<IField> fields) => fields.Select(f => f.ParentProject).Distinct().ToList();
        public IEnumerable<IPackage> ParentPackages(IEnumerable<IField> fields) => fields.Select(f => f.ParentPackage).Distinct().ToList();
        public IEnumerable<IType> ParentTypes(IEnumerable<IField> fields) => fields.Select(f => f.ParentType).Distinct().ToList();
    }
}
