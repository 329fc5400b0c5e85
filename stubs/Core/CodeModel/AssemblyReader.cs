// Stand-in for the product's engine: reads assemblies with Mono.Cecil into the code model. The
// analysed assemblies give the application code; what their metadata and IL reference in other
// assemblies gives the third-party code, read from those assemblies where they can be found.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;
using ObveVio.Attributes;
using ObveVio.Path;

namespace NDepend.Core.CodeModel
{
    internal sealed class AssemblyReader
    {
        private readonly CodeBase m_CodeBase;
        private readonly Resolver m_Resolver = new Resolver();
        private readonly Dictionary<object, CodeElement> m_Elements = new Dictionary<object, CodeElement>();
        private readonly Dictionary<string, ProjectElement> m_Projects = new Dictionary<string, ProjectElement>();
        private readonly Dictionary<string, SourceFile> m_SourceFiles = new Dictionary<string, SourceFile>();
        private readonly HashSet<string> m_UnresolvableScopes = new HashSet<string>();
        private Func<string, string> m_Rebase;

        /// <summary>
        /// Resolves references to the analysed assemblies to the definitions already read.
        /// </summary>
        private sealed class Resolver : DefaultAssemblyResolver
        {
            internal void Register(AssemblyDefinition assembly)
            {
                RegisterAssembly(assembly);
            }
        }

        private AssemblyReader(string codeBaseName)
        {
            m_CodeBase = new CodeBase(codeBaseName);
            m_Resolver.AddSearchDirectory(System.IO.Path.GetDirectoryName(typeof(object).Assembly.Location));
        }

        /// <summary>
        /// Reads the given assembly files; a file that is no assembly is reported to warn and
        /// left out. rebase gives the path under which to keep each source file.
        /// </summary>
        internal static CodeBase Read(string codeBaseName, IEnumerable<string> assemblyFiles, Func<string, string> rebase, Action<string> warn)
        {
            var reader = new AssemblyReader(codeBaseName) { m_Rebase = rebase };
            var modules = new List<(ModuleDefinition Module, string File)>();
            foreach (string file in assemblyFiles)
            {
                reader.m_Resolver.AddSearchDirectory(System.IO.Path.GetDirectoryName(file));
                try
                {
                    modules.Add((reader.ReadModule(file), file));
                }
                catch (Exception ex) when (ex is BadImageFormatException || ex is IOException)
                {
                    warn("Cannot read the assembly {" + file + "}: " + ex.Message);
                }
            }
            foreach ((ModuleDefinition module, string file) in modules)
            {
                var project = new ProjectElement(reader.m_CodeBase, false, module.Assembly.Name.Name, file.ToAbsoluteFilePath());
                reader.m_CodeBase.AllProjects.Add(project);
                reader.m_Projects[project.Name] = project;
                reader.AddAnnotations(project, module.Assembly);
                foreach (TypeDefinition type in module.Types.Where(t => t.Name != "<Module>"))
                    reader.AddApplicationType(type, project, null);
            }
            List<TypeElement> applicationTypes = reader.m_CodeBase.AllTypes.ToList();
            foreach (TypeElement type in applicationTypes)
                reader.ReadType(type);
            foreach (MethodElement method in applicationTypes.SelectMany(t => t.MethodElements).ToList())
                reader.ReadOverrides(method);
            foreach (MethodElement method in applicationTypes.SelectMany(t => t.MethodElements))
                foreach (MethodElement called in method.Called.Distinct())
                    called.Callers.Add(method);
            return reader.m_CodeBase;
        }

        /// <summary>
        /// Reads the assembly and its symbols (a PDB file beside it, or embedded) from memory, so
        /// that the files are not held open.
        /// </summary>
        private ModuleDefinition ReadModule(string file)
        {
            string pdb = System.IO.Path.ChangeExtension(file, ".pdb");
            var parameters = new ReaderParameters { AssemblyResolver = m_Resolver, ReadSymbols = true };
            if (File.Exists(pdb))
            {
                parameters.SymbolStream = new MemoryStream(File.ReadAllBytes(pdb));
                parameters.SymbolReaderProvider = new DefaultSymbolReaderProvider(false);
            }
            else
                parameters.SymbolReaderProvider = new EmbeddedPortablePdbReaderProvider();
            AssemblyDefinition assembly;
            try
            {
                assembly = AssemblyDefinition.ReadAssembly(new MemoryStream(File.ReadAllBytes(file)), parameters);
            }
            catch (Exception ex) when (!(ex is BadImageFormatException) && !(ex is IOException))
            {
                assembly = AssemblyDefinition.ReadAssembly(new MemoryStream(File.ReadAllBytes(file)), new ReaderParameters { AssemblyResolver = m_Resolver });
            }
            m_Resolver.Register(assembly);
            return assembly.MainModule;
        }

        private void AddApplicationType(TypeDefinition definition, ProjectElement project, TypeElement parent)
        {
            PackageElement package = project.GetOrAddPackage(parent == null ? definition.Namespace : parent.ParentPackage.Name);
            TypeElement type = AddType(new TypeElement(m_CodeBase, false, definition, package, parent), definition);
            foreach (MethodDefinition method in definition.Methods)
                AddMethod(new MethodElement(m_CodeBase, false, method, type), method);
            foreach (FieldDefinition field in definition.Fields)
                AddField(new FieldElement(m_CodeBase, false, field, type), field);
            foreach (TypeDefinition nested in definition.NestedTypes)
                AddApplicationType(nested, project, type);
        }

        private TypeElement AddType(TypeElement type, object key)
        {
            m_Elements[key] = type;
            m_CodeBase.AllTypes.Add(type);
            ((PackageElement)type.ParentPackage).TypeElements.Add(type);
            ((TypeElement)type.ParentType)?.NestedTypeElements.Add(type);
            return type;
        }

        private MethodElement AddMethod(MethodElement method, object key)
        {
            m_Elements[key] = method;
            ((TypeElement)method.ParentType).MethodElements.Add(method);
            return method;
        }

        private FieldElement AddField(FieldElement field, object key)
        {
            m_Elements[key] = field;
            ((TypeElement)field.ParentType).FieldElements.Add(field);
            return field;
        }

        private void AddAnnotations(CodeElement element, ICustomAttributeProvider provider)
        {
            if (provider == null || !provider.HasCustomAttributes)
                return;
            element.Annotations.AddRange(provider.CustomAttributes.Select(a => GetType(a.AttributeType)).Where(t => t != null));
            AddCodeRules(element, provider);
        }

        private static void AddCodeRules(CodeElement element, ICustomAttributeProvider provider)
        {
            foreach (CustomAttribute attribute in provider.CustomAttributes.Where(a => a.AttributeType.FullName == typeof(CodeRuleAttribute).FullName))
                element.CodeRules.Add(ToCodeRule(attribute, element.UniqueID));
        }

        /// <summary>
        /// The CodeRule attribute of the analysed code, built from its arguments and named
        /// properties, tagging the element that carries it.
        /// </summary>
        private static CodeRuleAttribute ToCodeRule(CustomAttribute attribute, int taggedCodeNodeID)
        {
            var rule = new CodeRuleAttribute((string)attribute.ConstructorArguments[0].Value) { TaggedCodeNodeID = taggedCodeNodeID };
            foreach (Mono.Cecil.CustomAttributeNamedArgument property in attribute.Properties)
                typeof(CodeRuleAttribute).GetProperty(property.Name)?.SetValue(rule, property.Argument.Value);
            return rule;
        }

        private void ReadType(TypeElement type)
        {
            TypeDefinition definition = type.Definition;
            type.BaseClassElement = GetType(definition.BaseType);
            type.InterfaceElements.AddRange(definition.Interfaces.Select(i => GetType(i.InterfaceType)).Where(i => i != null));
            AddAnnotations(type, definition);
            foreach (FieldElement field in type.FieldElements)
            {
                field.FieldTypeElement = GetType(field.Definition.FieldType);
                field.TypeArgumentElements.AddRange(WithTypeArguments(field.Definition.FieldType).Skip(1).Select(GetType).Where(t => t != null));
                AddAnnotations(field, field.Definition);
            }
            foreach (MethodElement method in type.MethodElements)
                ReadMethod(method, method.Definition);
            if (type.IsThirdParty)
                return;
            // A rule on a property or an event tags the accessor that the code model holds for it.
            foreach (PropertyDefinition property in definition.Properties)
                AddCodeRules(m_Elements[property.GetMethod ?? property.SetMethod], property);
            foreach (EventDefinition @event in definition.Events)
                AddCodeRules(m_Elements[@event.AddMethod ?? @event.RemoveMethod], @event);
        }

        private void ReadMethod(MethodElement method, MethodDefinition definition)
        {
            AddAnnotations(method, definition);
            method.ReturnTypeElement = GetType(definition.ReturnType);
            var signature = new[] { definition.ReturnType }.Concat(definition.Parameters.Select(p => p.ParameterType)).ToList();
            if (!definition.HasBody)
            {
                AddReferences(method, signature);
                return;
            }
            MethodBody body = definition.Body;
            signature.AddRange(body.Variables.Select(v => v.VariableType));
            AddReferences(method, signature);
            method.UsesPointers = signature.Any(t => t.IsPointer);
            method.UsesPinning = body.Variables.Any(v => v.IsPinned);
            ushort complexity = 1;
            var branches = new List<(int From, int To)>();
            foreach (Instruction instruction in body.Instructions)
            {
                switch (instruction.Operand)
                {
                    case MethodReference called:
                        MethodElement calledElement = GetMethod(called);
                        if (calledElement == null)
                            break;
                        method.Called.Add(calledElement);
                        if (instruction.OpCode.Code == Code.Newobj)
                            method.TypesCreated.Add((TypeElement)calledElement.ParentType);
                        break;
                    case FieldReference field:
                        FieldElement fieldElement = GetField(field);
                        if (fieldElement == null)
                            break;
                        if (instruction.OpCode.Code == Code.Stfld || instruction.OpCode.Code == Code.Stsfld)
                            method.FieldsWritten.Add(fieldElement);
                        else
                            method.FieldsRead.Add(fieldElement);
                        break;
                    case TypeReference type:
                        AddReferences(method, new[] { type });
                        break;
                }
                method.UsesBoxing |= instruction.OpCode.Code == Code.Box;
                method.UsesUnboxing |= instruction.OpCode.Code == Code.Unbox || instruction.OpCode.Code == Code.Unbox_Any;
                if (instruction.OpCode.FlowControl == FlowControl.Cond_Branch)
                {
                    Instruction[] targets = instruction.Operand as Instruction[] ?? new[] { (Instruction)instruction.Operand };
                    // Each conditional branch adds its number of targets here, repeats included,
                    // and unconditional branches add nothing. The real engine's IL cyclomatic
                    // complexity instead adds one for each distinct offset that a branch or jump
                    // instruction targets.
                    complexity += (ushort)targets.Length;
                    // The targets of one switch are side by side: one range, to the farthest.
                    int to = targets.Max(t => t.Offset);
                    if (to > instruction.Offset)
                        branches.Add((instruction.Offset, to));
                }
            }
            method.NbInstructions = (uint)body.Instructions.Count;
            method.ILText = string.Join("\n", body.Instructions.Select(i => i.OpCode.Name + " " + ILOperand(i.Operand)));
            method.ILComplexity = complexity;
            method.ILNestingDepth = (ushort)body.Instructions.Select(i => branches.Count(b => b.From < i.Offset && i.Offset < b.To)).DefaultIfEmpty(0).Max();
            foreach (SequencePoint point in definition.DebugInformation.SequencePoints.Where(p => !p.IsHidden))
                method.Lines.Add(new SourceFileLine(GetSourceFile(point.Document.Url), (uint)point.StartLine));
        }

        /// <summary>
        /// An operand as the IL of two builds can be compared: members by name, branch targets by
        /// offset.
        /// </summary>
        private static string ILOperand(object operand)
        {
            switch (operand)
            {
                case Instruction target: return "IL_" + target.Offset;
                case Instruction[] targets: return string.Join(",", targets.Select(t => "IL_" + t.Offset));
                case MemberReference member: return member.FullName;
                case VariableDefinition variable: return "V_" + variable.Index;
                case ParameterDefinition parameter: return "A_" + parameter.Index;
                default: return operand?.ToString() ?? "";
            }
        }

        private void AddReferences(MethodElement method, IEnumerable<TypeReference> types)
        {
            foreach (TypeElement type in types.SelectMany(WithTypeArguments).Select(GetType).Where(t => t != null))
                method.TypesReferenced.Add(type);
        }

        /// <summary>
        /// The type, then the type arguments in it at any depth: List&lt;Puppy[]&gt; gives List&lt;T&gt; and Puppy.
        /// </summary>
        private static IEnumerable<TypeReference> WithTypeArguments(TypeReference reference)
        {
            while (reference is TypeSpecification specification && !(reference is GenericInstanceType))
                reference = specification.ElementType;
            IEnumerable<TypeReference> arguments = (reference as GenericInstanceType)?.GenericArguments.SelectMany(WithTypeArguments);
            return new[] { reference }.Concat(arguments ?? Enumerable.Empty<TypeReference>());
        }

        /// <summary>
        /// The base methods that a method overrides or implements directly: its explicit
        /// overrides, the nearest virtual method of the same signature up the base classes, and
        /// the methods of the same signature of its interfaces.
        /// </summary>
        private void ReadOverrides(MethodElement method)
        {
            MethodDefinition definition = method.Definition;
            if (!definition.IsVirtual)
                return;
            method.DirectOverridden.AddRange(definition.Overrides.Select(GetMethod).Where(m => m != null));
            var type = (TypeElement)method.ParentType;
            if (!definition.IsNewSlot)
            {
                for (TypeElement baseType = type.BaseClassElement; baseType?.Definition != null; baseType = baseType.BaseClassElement)
                {
                    MethodDefinition overridden = baseType.Definition.Methods.FirstOrDefault(m => m.IsVirtual && SameSignature(m, definition));
                    if (overridden != null)
                    {
                        method.DirectOverridden.Add(GetMethod(overridden));
                        break;
                    }
                }
            }
            foreach (TypeElement @interface in type.InterfacesImplemented.Cast<TypeElement>().Where(i => i.Definition != null))
                method.DirectOverridden.AddRange(@interface.Definition.Methods.Where(m => SameSignature(m, definition)).Select(GetMethod));
        }

        private static bool SameSignature(MethodDefinition a, MethodDefinition b)
        {
            return a.Name == b.Name && a.Parameters.Select(p => p.ParameterType.FullName).SequenceEqual(b.Parameters.Select(p => p.ParameterType.FullName));
        }

        private SourceFile GetSourceFile(string path)
        {
            if (!m_SourceFiles.TryGetValue(path, out SourceFile sourceFile))
                m_SourceFiles[path] = sourceFile = new SourceFile(m_Rebase(path), path);
            return sourceFile;
        }

        private static string ScopeName(IMetadataScope scope)
        {
            return scope is ModuleDefinition module ? module.Assembly.Name.Name : scope.Name;
        }

        private T Resolve<T>(MemberReference reference, Func<T> resolve) where T : class
        {
            string scope = ScopeName(reference.DeclaringType?.Scope ?? ((TypeReference)reference).Scope);
            if (m_UnresolvableScopes.Contains(scope))
                return null;
            try
            {
                return resolve();
            }
            catch (AssemblyResolutionException)
            {
                m_UnresolvableScopes.Add(scope);
                return null;
            }
        }

        private ProjectElement GetThirdPartyProject(string name, string filePath)
        {
            if (!m_Projects.TryGetValue(name, out ProjectElement project))
            {
                IAbsoluteFilePath path = filePath != null && PathHelpers.IsValidAbsoluteFilePath(filePath, out _) ? filePath.ToAbsoluteFilePath() : null;
                m_Projects[name] = project = new ProjectElement(m_CodeBase, true, name, path);
                m_CodeBase.AllProjects.Add(project);
            }
            return project;
        }

        /// <summary>
        /// The element of a type: arrays, pointers and references give their element type, a
        /// generic instance its generic type, a generic parameter none.
        /// </summary>
        internal TypeElement GetType(TypeReference reference)
        {
            while (reference is TypeSpecification specification)
                reference = specification.ElementType;
            if (reference == null || reference is GenericParameter)
                return null;
            TypeDefinition definition = Resolve(reference, reference.Resolve);
            object key = (object)definition ?? "T:" + ScopeName(reference.Scope) + "|" + reference.FullName;
            if (m_Elements.TryGetValue(key, out CodeElement element))
                return (TypeElement)element;
            TypeReference source = (TypeReference)definition ?? reference;
            TypeElement parent = GetType(source.DeclaringType);
            ProjectElement project = definition != null ? GetThirdPartyProject(definition.Module.Assembly.Name.Name, definition.Module.FileName)
                                                        : GetThirdPartyProject(ScopeName(reference.Scope), null);
            PackageElement package = project.GetOrAddPackage(parent == null ? source.Namespace : parent.ParentPackage.Name);
            TypeElement type = AddType(new TypeElement(m_CodeBase, true, source, package, parent), key);
            if (definition != null)
            {
                type.BaseClassElement = GetType(definition.BaseType);
                type.InterfaceElements.AddRange(definition.Interfaces.Select(i => GetType(i.InterfaceType)).Where(i => i != null));
            }
            return type;
        }

        internal MethodElement GetMethod(MethodReference reference)
        {
            if (reference is GenericInstanceMethod instance)
                reference = instance.ElementMethod;
            if (reference.DeclaringType is ArrayType)
                return null;
            MethodDefinition definition = Resolve(reference, reference.Resolve);
            object key = (object)definition ?? "M:" + reference.FullName;
            if (m_Elements.TryGetValue(key, out CodeElement element))
                return (MethodElement)element;
            TypeElement parent = GetType(definition?.DeclaringType ?? reference.DeclaringType);
            if (parent == null)
                return null;
            MethodElement method = AddMethod(new MethodElement(m_CodeBase, true, (MethodReference)definition ?? reference, parent), key);
            method.ReturnTypeElement = GetType(method.Definition?.ReturnType ?? reference.ReturnType);
            return method;
        }

        internal FieldElement GetField(FieldReference reference)
        {
            FieldDefinition definition = Resolve(reference, reference.Resolve);
            object key = (object)definition ?? "F:" + reference.FullName;
            if (m_Elements.TryGetValue(key, out CodeElement element))
                return (FieldElement)element;
            TypeElement parent = GetType(definition?.DeclaringType ?? reference.DeclaringType);
            if (parent == null)
                return null;
            FieldElement field = AddField(new FieldElement(m_CodeBase, true, (FieldReference)definition ?? reference, parent), key);
            field.FieldTypeElement = GetType(reference.FieldType);
            return field;
        }
    }
}
