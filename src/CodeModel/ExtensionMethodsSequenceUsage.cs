using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.Helpers;
using ObveVio.ReservedLowLevel;

namespace ObveVio.CodeModel
{
	/// <summary>
	/// Set-style filters over code elements. The single-element overloads wrap their argument in a
	/// one-element array and call the Any form, so both give the same result for one element.
	/// </summary>
	public static class ExtensionMethodsSequenceUsage
	{
		/// <summary>
		/// Implemented by the analysis engine and reached only through
		/// s_ExtensionMethodsDelegatedImpl; each method here has a public wrapper below with the
		/// same arguments.
		/// </summary>
		internal interface IExtensionMethodsSequenceUsage
		{
			/// <summary>
			/// In every method below, the first sequence is the one filtered and returned, and the
			/// second is the set it is tested against.
			/// </summary>
			IEnumerable<TUsed> UsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser;
			IEnumerable<TUsed> UsedByAll<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser;
			IEnumerable<TUsed> IndirectlyUsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser;
			/// <summary>
			/// The returned metric maps each matching element to its usage depth as a ushort.
			/// </summary>
			ICodeMetric<TUsed, ushort> DepthOfIsUsedByAny<TUsed, TUser>(IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) where TUsed : class, IUsed where TUser : class, IUser;
			IEnumerable<TUser> UsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed;
			IEnumerable<TUser> UsingAll<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed;
			IEnumerable<TUser> IndirectlyUsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed;
			ICodeMetric<TUser, ushort> DepthOfIsUsingAny<TUser, TUsed>(IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) where TUser : class, IUser where TUsed : class, IUsed;
			IEnumerable<TTagged> TaggedWithAnyAttributes<TTagged>(IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) where TTagged : class, IAnnotationTarget;
			IEnumerable<TTagged> TaggedWithAllAttributes<TTagged>(IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) where TTagged : class, IAnnotationTarget;
			IEnumerable<IType> ThatDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase);
			IEnumerable<IType> ThatDirectlyDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase);
			ICodeMetric<IType, ushort> DepthOfDeriveFromAny(IEnumerable<IType> types, IEnumerable<IType> typesBase);
			IEnumerable<IType> ThatImplementAny(IEnumerable<IType> types, IEnumerable<IType> interfaces);
			IEnumerable<IType> ThatImplementAll(IEnumerable<IType> types, IEnumerable<IType> interfaces);
			IEnumerable<IMethod> ThatAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields);
			IEnumerable<IMethod> ThatIndirectlyAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields);
			ICodeMetric<IMethod, ushort> DepthOfAssignAnyFields(IEnumerable<IMethod> methods, IEnumerable<IField> fields);
			IEnumerable<IMethod> ThatCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated);
			IEnumerable<IMethod> ThatIndirectlyCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated);
			ICodeMetric<IMethod, ushort> DepthOfCreateAny(IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated);
		}
		
		/// <summary>
		/// Assigned from outside this class; every wrapper below that reaches the engine
		/// dereferences it after EnsureAPIInitialized, so initialization must set it first.
		/// </summary>
		internal static IExtensionMethodsSequenceUsage s_ExtensionMethodsDelegatedImpl;
		
		/// <summary>Queries the elements in <paramref name="codeElementsUsed"/> directly used by <paramref name="codeElementUser"/>.</summary>
		/// <param name="codeElementsUsed">Code elements that could be used by <paramref name="codeElementUser"/>.</param>
		/// <param name="codeElementUser">User of the elements in <paramref name="codeElementsUsed"/>.</param>
		public static IEnumerable<TUsed> UsedBy<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, TUser codeElementUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			// Called before each delegated call, because the static implementation field is only
			// usable once initialization has run.
			APIInitializer.EnsureAPIInitialized();
			
			// A null user is not filtered out here; it is passed on inside a one-element array,
			// and what happens to it depends on the implementation.
			return s_ExtensionMethodsDelegatedImpl.UsedByAny(codeElementsUsed, new[] { codeElementUser });
		}
		
		/// <summary>Queries the elements in <paramref name="codeElementsUsed"/> directly used by any member of <paramref name="codeElementsUser"/>.</summary>
		/// <param name="codeElementsUsed">Code elements that could be used by a member of <paramref name="codeElementsUser"/>.</param>
		/// <param name="codeElementsUser">Users of the members of <paramref name="codeElementsUsed"/>.</param>
		public static IEnumerable<TUsed> UsedByAny<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.UsedByAny(codeElementsUsed, codeElementsUser);
		}

		///<summary>Queries each code element in <paramref name="codeElementsUsed"/> that every element in <paramref name="codeElementsUser"/> uses.</summary>
		///<param name="codeElementsUsed">Code elements that could be used by every element in <paramref name="codeElementsUser"/>.</param>
		///<param name="codeElementsUser">Users of the elements in <paramref name="codeElementsUsed"/>.</param>
		public static IEnumerable<TUsed> UsedByAll<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			// With an empty user set, whether every element passes depends on how the
			// implementation treats an empty "all".
			return s_ExtensionMethodsDelegatedImpl.UsedByAll(codeElementsUsed, codeElementsUser);
		}
		
		///<summary>Queries the code elements in <paramref name="codeElementsUsed"/> that are directly or indirectly used by <paramref name="codeElementUser"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="codeElementsUsed">Code elements that could be used by <paramref name="codeElementUser"/>.</param>
		///<param name="codeElementUser">User of the elements in <paramref name="codeElementsUsed"/>.</param>
		public static IEnumerable<TUsed> IndirectlyUsedBy<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, TUser codeElementUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.IndirectlyUsedByAny(codeElementsUsed, new[] { codeElementUser });
		}

		///<summary>Queries the code elements in <paramref name="codeElementsUsed"/> that are directly or indirectly used by any member of <paramref name="codeElementsUser"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="codeElementsUsed">Code elements that could be used by a member of <paramref name="codeElementsUser"/>.</param>
		///<param name="codeElementsUser">Users of the members of <paramref name="codeElementsUsed"/>.</param>
		public static IEnumerable<TUsed> IndirectlyUsedByAny<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.IndirectlyUsedByAny(codeElementsUsed, codeElementsUser);
		}
		
		///<summary>Computes, for the elements in <paramref name="codeElementsUsed"/>, the depth of usage by <paramref name="codeElementUser"/>.</summary>
		/// <param name="codeElementsUsed">Code elements that could be used by <paramref name="codeElementUser"/>.</param>
		/// <param name="codeElementUser">User of the elements in <paramref name="codeElementsUsed"/>.</param>
		public static ICodeMetric<TUsed, ushort> DepthOfIsUsedBy<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, TUser codeElementUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			// One-element array, so the depth is measured from this single user.
			return s_ExtensionMethodsDelegatedImpl.DepthOfIsUsedByAny(codeElementsUsed, new[] { codeElementUser });
		}
		
		///<summary>Computes, for the elements in <paramref name="codeElementsUsed"/>, the depth of usage by any member of <paramref name="codeElementsUser"/>.</summary>
		/// <param name="codeElementsUsed">Code elements that could be used by a member of <paramref name="codeElementsUser"/>.</param>
		/// <param name="codeElementsUser">Users of the members of <paramref name="codeElementsUsed"/>.</param>
		public static ICodeMetric<TUsed, ushort> DepthOfIsUsedByAny<TUsed, TUser>(this IEnumerable<TUsed> codeElementsUsed, IEnumerable<TUser> codeElementsUser) 
			where TUsed : class, IUsed where TUser : class, IUser
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfIsUsedByAny(codeElementsUsed, codeElementsUser);
		}
		
		///<summary>Queries the elements in <paramref name="codeElementsUser"/> directly using <paramref name="codeElementUsed"/>.</summary>
		/// <param name="codeElementsUser">Code elements that could use <paramref name="codeElementUsed"/>.</param>
		/// <param name="codeElementUsed">Code element that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static IEnumerable<TUser> Using<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, TUsed codeElementUsed)
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.UsingAny(codeElementsUser, new[] { codeElementUsed });
		}
		
		///<summary>Queries the elements in <paramref name="codeElementsUser"/> directly using any member of <paramref name="codeElementsUsed"/>.</summary>
		/// <param name="codeElementsUser">Code elements that could use a member of <paramref name="codeElementsUsed"/>.</param>
		/// <param name="codeElementsUsed">Code elements that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static IEnumerable<TUser> UsingAny<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.UsingAny(codeElementsUser, codeElementsUsed);
		}
		
		///<summary>Queries the elements in <paramref name="codeElementsUser"/> directly using every member of <paramref name="codeElementsUsed"/>.</summary>
		/// <param name="codeElementsUser">Code elements that could use the members of <paramref name="codeElementsUsed"/>.</param>
		/// <param name="codeElementsUsed">Code elements that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static IEnumerable<TUser> UsingAll<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.UsingAll(codeElementsUser, codeElementsUsed);
		}
		
		///<summary>Queries the code elements in <paramref name="codeElementsUser"/> that directly or indirectly use <paramref name="codeElementUsed"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="codeElementsUser">Code elements that could use <paramref name="codeElementUsed"/>.</param>
		///<param name="codeElementUsed">Code element that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static IEnumerable<TUser> IndirectlyUsing<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, TUsed codeElementUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.IndirectlyUsingAny(codeElementsUser, new[] { codeElementUsed });
		}

		///<summary>Queries the code elements in <paramref name="codeElementsUser"/> that directly or indirectly use any member of <paramref name="codeElementsUsed"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="codeElementsUser">Code elements that could use a member of <paramref name="codeElementsUsed"/>.</param>
		///<param name="codeElementsUsed">Code elements that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static IEnumerable<TUser> IndirectlyUsingAny<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.IndirectlyUsingAny(codeElementsUser, codeElementsUsed);
		}
		
		///<summary>Computes, for the elements in <paramref name="codeElementsUser"/>, the depth of usage of <paramref name="codeElementUsed"/>.</summary>
		/// <param name="codeElementsUser">Code elements that could use <paramref name="codeElementUsed"/>.</param>
		/// <param name="codeElementUsed">Code element that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static ICodeMetric<TUser, ushort> DepthOfIsUsing<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, TUsed codeElementUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfIsUsingAny(codeElementsUser, new[] { codeElementUsed });
		}

		///<summary>Computes, for the elements in <paramref name="codeElementsUser"/>, the depth of usage of any member of <paramref name="codeElementsUsed"/>.</summary>
		/// <param name="codeElementsUser">Code elements that could use a member of <paramref name="codeElementsUsed"/>.</param>
		/// <param name="codeElementsUsed">Code elements that could be used by the elements in <paramref name="codeElementsUser"/>.</param>
		public static ICodeMetric<TUser, ushort> DepthOfIsUsingAny<TUser, TUsed>(this IEnumerable<TUser> codeElementsUser, IEnumerable<TUsed> codeElementsUsed) 
			where TUser : class, IUser where TUsed : class, IUsed
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfIsUsingAny(codeElementsUser, codeElementsUsed);
		}

		///<summary>Queries any of the code element tagged with <paramref name="typeAttribute"/>.</summary>
		///<param name="codeElementsTagged">Code elements being queried.</param>
		///<param name="typeAttribute">Attribute to test code elements in <paramref name="codeElementsTagged"/> for.</param>
		public static IEnumerable<TTagged> TaggedWithAttribute<TTagged>(this IEnumerable<TTagged> codeElementsTagged, IType typeAttribute) 
			where TTagged : class, IAnnotationTarget
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.TaggedWithAnyAttributes(codeElementsTagged, new[] { typeAttribute });
		}

		///<summary>Queries all code elements tagged with a member of <paramref name="typesAttribute"/>.</summary>
		///<param name="codeElementsTagged">Code elements being queried.</param>
		///<param name="typesAttribute">Attributes to test code elements in <paramref name="codeElementsTagged"/> for.</param>
		public static IEnumerable<TTagged> TaggedWithAnyAttributes<TTagged>(this IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) 
			where TTagged : class, IAnnotationTarget
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.TaggedWithAnyAttributes(codeElementsTagged, typesAttribute);
		}

		///<summary>Queries each code elements tagged with each <paramref name="typesAttribute"/>.</summary>
		///<param name="codeElementsTagged">Code elements being queried.</param>
		///<param name="typesAttribute">Attributes to test code elements in <paramref name="codeElementsTagged"/> for.</param>
		public static IEnumerable<TTagged> TaggedWithAllAttributes<TTagged>(this IEnumerable<TTagged> codeElementsTagged, IEnumerable<IType> typesAttribute) 
			where TTagged : class, IAnnotationTarget
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.TaggedWithAllAttributes(codeElementsTagged, typesAttribute);
		}
		
		///<summary>Queries any types in <paramref name="types"/> that derives from <paramref name="typeBase"/>.</summary>
		///<param name="types">Types that could derive from <paramref name="typeBase"/>.</param>
		///<param name="typeBase">Base type to test each <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatDeriveFrom(this IEnumerable<IType> types, IType typeBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatDeriveFromAny(types, new[] { typeBase });
		}

		///<summary>Queries any types in <paramref name="types"/> that derive from any types in <paramref name="typesBase"/>.</summary>
		///<param name="types">Types that could derive from any types in <paramref name="typesBase"/>.</param>
		///<param name="typesBase">Base types to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatDeriveFromAny(this IEnumerable<IType> types, IEnumerable<IType> typesBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatDeriveFromAny(types, typesBase);
		}
		
		///<summary>Queries any types in <paramref name="types"/> that directly derive from <paramref name="typeBase"/>.</summary>
		///<param name="types">Types that could directly derive from <paramref name="typeBase"/>.</param>
		///<param name="typeBase">Base type to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatDirectlyDeriveFrom(this IEnumerable<IType> types, IType typeBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatDirectlyDeriveFromAny(types, new[] { typeBase });
		}

		///<summary>Queries any types in <paramref name="types"/> that directly derive from any types in <paramref name="typesBase"/>.</summary>
		///<param name="types">Types that could directly derive from any types in <paramref name="typesBase"/>.</param>
		///<param name="typesBase">Base types to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatDirectlyDeriveFromAny(this IEnumerable<IType> types, IEnumerable<IType> typesBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatDirectlyDeriveFromAny(types, typesBase);
		}
		
		///<summary>Queries the inheritance depth of the types in <paramref name="types"/> that derive from <paramref name="typeBase"/>.</summary>
		///<param name="types">Types that could derive from <paramref name="typeBase"/>.</param>
		///<param name="typeBase">Base types to test any member of <paramref name="types"/> for.</param>
		public static ICodeMetric<IType, ushort> DepthOfDeriveFrom(this IEnumerable<IType> types, IType typeBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfDeriveFromAny(types, new[] { typeBase });
		}

		///<summary>Queries the inheritance depth of the types in <paramref name="types"/> that derive from any types in <paramref name="typesBase"/>.</summary>
		///<param name="types">Types that could derive from any types in <paramref name="typesBase"/>.</param>
		///<param name="typesBase">Base types to test any member of <paramref name="types"/> for.</param>
		public static ICodeMetric<IType, ushort> DepthOfDeriveFromAny(this IEnumerable<IType> types, IEnumerable<IType> typesBase)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfDeriveFromAny(types, typesBase);
		}
		
		///<summary>Queries any types in <paramref name="types"/> that implement <paramref name="interface"/>.</summary>
		///<param name="types">Types that could implement <paramref name="interface"/>.</param>
		///<param name="interface">Interface to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatImplement(this IEnumerable<IType> types, IType @interface)
		{
			// Unlike its siblings, this one is not delegated. It reads TypesThatImplementMe from
			// the interface itself, so a null interface throws a NullReferenceException here.
			APIInitializer.EnsureAPIInitialized();
			
			// Built as a HashSet so that the intersection can test each type in constant time.
			var typesThatImplementInterface = @interface.TypesThatImplementMe.ToHashSet();
			// The set of implementers is built right away, but the filtering is done by
			// ExtensionMethodsSet.Intersect, so ordering and laziness follow that helper.
			return ExtensionMethodsSet.Intersect(typesThatImplementInterface, types);
		}

		///<summary>Queries any types in <paramref name="types"/> that implement any types in <paramref name="interfaces"/>.</summary>
		///<param name="types">Types that could implement any element in <paramref name="interfaces"/>.</param>
		///<param name="interfaces">Interfaces to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatImplementAny(this IEnumerable<IType> types, IEnumerable<IType> interfaces)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatImplementAny(types, interfaces);
		}
		
		///<summary>Queries any types in <paramref name="types"/> that implement all types in <paramref name="interfaces"/>.</summary>
		///<param name="types">Types that could implement all elements in <paramref name="interfaces"/>.</param>
		///<param name="interfaces">Interfaces to test any member of <paramref name="types"/> for.</param>
		public static IEnumerable<IType> ThatImplementAll(this IEnumerable<IType> types, IEnumerable<IType> interfaces)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatImplementAll(types, interfaces);
		}

		///<summary>Queries any method in <paramref name="methods"/> that assign <paramref name="fieldAssigned"/>.</summary>
		///<param name="methods">Methods that could assign <paramref name="fieldAssigned"/>.</param>
		///<param name="fieldAssigned">Field the methods in <paramref name="methods"/> could assign.</param>
		public static IEnumerable<IMethod> ThatAssignField(this IEnumerable<IMethod> methods, IField fieldAssigned)
		{
			APIInitializer.EnsureAPIInitialized();

			// The same rule as the other single forms: one field in a one-element array, sent to
			// the Any form.
			return s_ExtensionMethodsDelegatedImpl.ThatAssignAnyFields(methods, new[] { fieldAssigned });
		}

		///<summary>Queries any method in <paramref name="methods"/> that assign any fields in <paramref name="fieldsAssigned"/>.</summary>
		///<param name="methods">Methods that could assign any fields in <paramref name="fieldsAssigned"/>.</param>
		///<param name="fieldsAssigned">Fields the methods in <paramref name="methods"/> could assign.</param>
		public static IEnumerable<IMethod> ThatAssignAnyFields(this IEnumerable<IMethod> methods, IEnumerable<IField> fieldsAssigned)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatAssignAnyFields(methods, fieldsAssigned);
		}

		///<summary>Queries any method in <paramref name="methods"/> that indirectly assign any fields in <paramref name="fieldsAssigned"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="methods">Methods that could assign any fields in <paramref name="fieldsAssigned"/>.</param>
		///<param name="fieldsAssigned">Fields the methods in <paramref name="methods"/> could indirectly assign.</param>
		public static IEnumerable<IMethod> ThatIndirectlyAssignAnyFields(this IEnumerable<IMethod> methods, IEnumerable<IField> fieldsAssigned)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatIndirectlyAssignAnyFields(methods, fieldsAssigned);
		}
		
		///<summary>Queries the depth of the methods in <paramref name="methods"/> that assign <paramref name="fieldAssigned"/>.</summary>
		///<param name="methods">Methods that could assign <paramref name="fieldAssigned"/>.</param>
		///<param name="fieldAssigned">Field the methods in <paramref name="methods"/> could assign.</param>
		public static ICodeMetric<IMethod, ushort> DepthOfAssignField(this IEnumerable<IMethod> methods, IField fieldAssigned)
		{
			APIInitializer.EnsureAPIInitialized();

			return s_ExtensionMethodsDelegatedImpl.DepthOfAssignAnyFields(methods, new[] { fieldAssigned });
		}

		///<summary>Queries the depth of the methods in <paramref name="methods"/> that assign any field in <paramref name="fieldsAssigned"/>.</summary>
		///<param name="methods">Methods that could assign any fields in <paramref name="fieldsAssigned"/>.</param>
		///<param name="fieldsAssigned">Fields the methods in <paramref name="methods"/> could assign.</param>
		public static ICodeMetric<IMethod, ushort> DepthOfAssignAnyFields(this IEnumerable<IMethod> methods, IEnumerable<IField> fieldsAssigned)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfAssignAnyFields(methods, fieldsAssigned);
		}
		
		///<summary>Queries any method in <paramref name="methods"/> that create instance of <paramref name="typeCreated"/>.</summary>
		///<param name="methods">Methods that could create instances of <paramref name="typeCreated"/>.</param>
		///<param name="typeCreated">Type the methods in <paramref name="methods"/> could create.</param>
		public static IEnumerable<IMethod> ThatCreateA(this IEnumerable<IMethod> methods, IType typeCreated)
		{
			APIInitializer.EnsureAPIInitialized();
			
			// ThatCreateA is the single-type form of ThatCreateAny.
			return s_ExtensionMethodsDelegatedImpl.ThatCreateAny(methods, new[] { typeCreated });
		}
		
		///<summary>Queries any method in <paramref name="methods"/> that create instance of any type in <paramref name="typesCreated"/>.</summary>
		///<param name="methods">Methods that could create instances of any types in <paramref name="typesCreated"/>.</param>
		///<param name="typesCreated">Types the methods in <paramref name="methods"/> could create.</param>
		public static IEnumerable<IMethod> ThatCreateAny(this IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatCreateAny(methods, typesCreated);
		}

		///<summary>Queries any method in <paramref name="methods"/> that indirectly create instance of any type in <paramref name="typesCreated"/>.</summary>
		///<remarks>Use this method when computing an impact analysis, a dependency graph, or when searching elements of a code base to remove safely.</remarks>
		///<param name="methods">Methods that could create instances of any types in <paramref name="typesCreated"/>.</param>
		///<param name="typesCreated">Types the methods in <paramref name="methods"/> could indirectly create.</param>
		public static IEnumerable<IMethod> ThatIndirectlyCreateAny(this IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.ThatIndirectlyCreateAny(methods, typesCreated);
		}
		
		///<summary>Queries the depth of the methods in <paramref name="methods"/> that create instance of <paramref name="typeCreated"/>.</summary>
		///<param name="methods">Methods that could create instances of <paramref name="typeCreated"/>.</param>
		///<param name="typeCreated">Type the methods in <paramref name="methods"/> could create.</param>
		public static ICodeMetric<IMethod, ushort> DepthOfCreateA(this IEnumerable<IMethod> methods, IType typeCreated)
		{
			APIInitializer.EnsureAPIInitialized();

			return s_ExtensionMethodsDelegatedImpl.DepthOfCreateAny(methods, new[] { typeCreated });
		}

		///<summary>Queries the depth of the methods in <paramref name="methods"/> that create instance of any type in <paramref name="typesCreated"/>.</summary>
		///<param name="methods">Methods that could create instances of any types in <paramref name="typesCreated"/>.</param>
		///<param name="typesCreated">Types the methods in <paramref name="methods"/> could create.</param>
		public static ICodeMetric<IMethod, ushort> DepthOfCreateAny(this IEnumerable<IMethod> methods, IEnumerable<IType> typesCreated)
		{
			APIInitializer.EnsureAPIInitialized();
			
			return s_ExtensionMethodsDelegatedImpl.DepthOfCreateAny(methods, typesCreated);
		}
		
		///<summary>Queries all method in <paramref name="methods"/> whose return type is <paramref name="returnType"></paramref>.</summary>
		///<param name="methods">Methods to test return type of each within <paramref name="returnType"></paramref>.</param>
		///<param name="returnType">Return type to test each methods in <paramref name="methods"/> for.</param>
		public static IEnumerable<IMethod> WithReturnType(this IEnumerable<IMethod> methods, IType returnType)
		{
			// Filtering is done here rather than in the engine, and because Where is lazy, the
			// test only runs when the result is enumerated.
			APIInitializer.EnsureAPIInitialized();
			
			// The == here is reference equality on IType, unless the implementing type overloads
			// it, so a method matches only when its ReturnType is that same object.
			return methods.Where(m => m.ReturnType == returnType);
		}
		
		///<summary>Queries all method in <paramref name="methods"/> whose return type is a member of <paramref name="returnTypes"/>.</summary>
		///<param name="methods">Methods to test return type of each within <paramref name="returnTypes"/>.</param>
		///<param name="returnTypes">Return types to test each methods in <paramref name="methods"/> for.</param>
		public static IEnumerable<IMethod> WithReturnTypeIn(this IEnumerable<IMethod> methods, IEnumerable<IType> returnTypes)
		{
			// If returnTypes is null, the HashSet constructor throws ArgumentNullException right
			// away, not on enumeration.
			APIInitializer.EnsureAPIInitialized();
			
			// Copied into a set before Where runs, so that later changes to returnTypes do not
			// affect the result and each lookup is fast.
			var returnTypesSet = new HashSet<IType>(returnTypes);
			// A method whose ReturnType is null matches no entry, since a HashSet holding
			// reference types never stores a null item unless one was added.
			return methods.Where(m => returnTypesSet.Contains(m.ReturnType));
		}
		
		///<summary>Queries all fields in <paramref name="fields"/> whose field type is <paramref name="fieldType"></paramref>.</summary>
		///<param name="fields">Fields to test field type of each within <paramref name="fieldType"></paramref>.</param>
		///<param name="fieldType">Field type to test each fields in <paramref name="fields"/> for.</param>
		public static IEnumerable<IField> WithFieldType(this IEnumerable<IField> fields, IType fieldType)
		{
			APIInitializer.EnsureAPIInitialized();
			
			// This is a reference comparison, like WithReturnType, and it is also evaluated
			// lazily.
			return fields.Where(f => f.FieldType == fieldType);
		}
		
		///<summary>Queries all fields in <paramref name="fields"/> whose field type is a member of <paramref name="fieldTypes"/>.</summary>
		///<param name="fields">Fields to test field type of each within <paramref name="fieldTypes"/>.</param>
		///<param name="fieldTypes">Field types to test each fields in <paramref name="fields"/> for.</param>
		public static IEnumerable<IField> WithFieldTypeIn(this IEnumerable<IField> fields, IEnumerable<IType> fieldTypes)
		{
			APIInitializer.EnsureAPIInitialized();
			
			// The same early copy as in WithReturnTypeIn, with the same ArgumentNullException when
			// fieldTypes is null.
			var fieldTypesSet = new HashSet<IType>(fieldTypes);
			return fields.Where(f => fieldTypesSet.Contains(f.FieldType));
		}
	}
}
