/*
 * Adds LINQ-style extension methods over code elements and hash sets. Every public method first
 * calls APIInitializer.EnsureAPIInitialized. The compare-context, FillIterative and name-predicate
 * helpers then forward to the internal s_ExtensionMethodsDelegatedImpl field, so a null field
 * there throws, while the set helpers compute their results locally. All
 * ContainsSameCodeElementsThan overloads end in the HashSet-plus-sequence overload, and the
 * Intersect and Union overloads share private lazy iterators.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ObveVio.ReservedLowLevel;

#region code model helpers

namespace ObveVio.CodeModel
{
   public static class ExtensionMethodsHelpers
   {
      /// <summary>
      /// Receives every forwarded call from the public helpers; its interface type is internal, so
      /// only this assembly can provide an implementation.
      /// </summary>
      internal static IExtensionMethodsHelpers s_ExtensionMethodsDelegatedImpl;

      /// <summary>
      /// Note the swap: the newer code base is the this argument, yet the implementation receives
      /// older first and newer second.
      /// </summary>
      public static ICompareContext CreateCompareContextWithOlder( this ICodeBase newer, ICodeBase older )
      {
         APIInitializer.EnsureAPIInitialized();
         return s_ExtensionMethodsDelegatedImpl.CreateCompareContext( older, newer );
      }

      /// <summary>
      /// EnsureAPIInitialized runs at call time, but the IsThirdParty filter runs only while the
      /// result is enumerated, and it runs again on each new enumeration.
      /// </summary>
      public static IEnumerable<TCodeElement> ExceptThirdParty<TCodeElement>( this IEnumerable<TCodeElement> codeElements )
                                                                         where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         return codeElements.Where( codeElement => !codeElement.IsThirdParty );
      }

      /// <summary>
      /// Builds a set from the first sequence, which collapses duplicates, and then compares it
      /// with the second sequence.
      /// </summary>
      public static bool ContainsSameCodeElementsThan<TCodeElement>( this IEnumerable<TCodeElement> codeElements,
                                                                     IEnumerable<TCodeElement> otherCodeElements )
                                                                     where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         HashSet<TCodeElement> codeElementsHashset = new HashSet<TCodeElement>( codeElements );
         return ContainsSameCodeElementsThan( codeElementsHashset, otherCodeElements );
      }

      /// <summary>
      /// Swaps the arguments so that the set already built serves as the lookup side.
      /// </summary>
      public static bool ContainsSameCodeElementsThan<TCodeElement>( this IEnumerable<TCodeElement> codeElements,
                                                                     HashSet<TCodeElement> otherCodeElementsHashset )
                                                                     where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         return ContainsSameCodeElementsThan( otherCodeElementsHashset, codeElements );
      }

      public static bool ContainsSameCodeElementsThan<TCodeElement>( this HashSet<TCodeElement> codeElementsHashset,
                                                                     HashSet<TCodeElement> otherCodeElementsHashset )
                                                                     where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         // The cast to IEnumerable selects the HashSet-plus-sequence overload; without it,
         // overload resolution would pick this same method again and recurse without end.
         return ContainsSameCodeElementsThan( otherCodeElementsHashset, (IEnumerable<TCodeElement>)codeElementsHashset );
      }

      public static bool ContainsSameCodeElementsThan<TCodeElement>( this HashSet<TCodeElement> codeElementsHashset,
                                                                     IEnumerable<TCodeElement> otherCodeElements )
                                                                     where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         // Duplicates in the other sequence are removed first, so the counts compared are distinct
         // counts. For example, set {A, B} against [A, A, B] gives [A, B], counts 2 and 2, both
         // elements found, so the result is true. [A, C] passes the count test but fails on C.
         TCodeElement[] otherDistinctCodeElements = otherCodeElements.Distinct().ToArray();
         if ( codeElementsHashset.Count() != otherDistinctCodeElements.Count() )
         {
            return false;
         }
         foreach ( TCodeElement codeElement in otherDistinctCodeElements )
         {
            if ( !codeElementsHashset.Contains( codeElement ) )
            {
               return false;
            }
         }
         return true;
      }

      public static ICodeMetric<TCodeElement, ushort> FillIterative<TCodeElement>( this IEnumerable<TCodeElement> initialSeq,
                                                        Func<IEnumerable<TCodeElement>, IEnumerable<TCodeElement>> func )
                                                        where TCodeElement : class, ICodeElement
      {
         APIInitializer.EnsureAPIInitialized();
         return s_ExtensionMethodsDelegatedImpl.FillIterative( initialSeq, func );
      }

      /// <summary>
      /// Each of the three predicate builders forwards the string unchanged to the delegated
      /// implementation; they differ only in the element type that the predicate accepts.
      /// </summary>
      public static Predicate<ICodeElement> ToNameLikePredicate( this string regexString )
      {
         APIInitializer.EnsureAPIInitialized();
         return s_ExtensionMethodsDelegatedImpl.ToNameLikePredicate( regexString );
      }

      public static Predicate<IMember> ToMemberFullNameLikePredicate( this string regexString )
      {
         APIInitializer.EnsureAPIInitialized();
         return s_ExtensionMethodsDelegatedImpl.ToMemberFullNameLikePredicate( regexString );
      }

      public static Predicate<ISimpleNamed> ToSimpleNameLikePredicate( this string regexString )
      {
         APIInitializer.EnsureAPIInitialized();
         return s_ExtensionMethodsDelegatedImpl.ToSimpleNameLikePredicate( regexString );
      }

      internal interface IExtensionMethodsHelpers
      {
         ICompareContext CreateCompareContext( ICodeBase older, ICodeBase newer );
         ICodeMetric<TCodeElement, ushort> FillIterative<TCodeElement>( IEnumerable<TCodeElement> initialSeq,
                                                 Func<IEnumerable<TCodeElement>, IEnumerable<TCodeElement>> func )
                                                 where TCodeElement : class, ICodeElement;
         Predicate<ICodeElement> ToNameLikePredicate( string regexString );
         Predicate<IMember> ToMemberFullNameLikePredicate( string regexString );
         Predicate<ISimpleNamed> ToSimpleNameLikePredicate( string regexString );
      }
   }
}

#endregion

#region set helpers

namespace ObveVio.Helpers
{
   public static class ExtensionMethodsSet
   {
      /// <summary>
      /// The set is built at once, so later changes to seq are not reflected in it.
      /// </summary>
      public static HashSet<T> ToHashSet<T>( this IEnumerable<T> seq )
      {
         APIInitializer.EnsureAPIInitialized();
         return new HashSet<T>( seq );
      }

      /// <summary>
      /// All three Intersect overloads yield in the order of the sequence they walk, which is the
      /// argument that is not the lookup set; in the two-set overload, otherHashset is walked and
      /// hashset is the lookup.
      /// </summary>
      public static IEnumerable<T> Intersect<T>( this HashSet<T> hashset, IEnumerable<T> seq )
      {
         APIInitializer.EnsureAPIInitialized();
         return IntersectIterator( hashset, seq );
      }

      public static IEnumerable<T> Intersect<T>( this IEnumerable<T> seq, HashSet<T> hashset )
      {
         APIInitializer.EnsureAPIInitialized();
         return IntersectIterator( hashset, seq );
      }

      public static IEnumerable<T> Intersect<T>( this HashSet<T> hashset, HashSet<T> otherHashset )
      {
         APIInitializer.EnsureAPIInitialized();
         return IntersectIterator( hashset, otherHashset );
      }

      /// <summary>
      /// Duplicates in seq survive: hashset {1, 2} with seq [2, 3, 2] yields 2, 2. Because this is
      /// an iterator, changes to hashset made before enumeration ends change the output.
      /// </summary>
      private static IEnumerable<T> IntersectIterator<T>( HashSet<T> hashset, IEnumerable<T> seq )
      {
         foreach ( T t in seq )
         {
            if ( hashset.Contains( t ) )
            {
               yield return t;
            }
         }
      }

      public static IEnumerable<T> Union<T>( this HashSet<T> hashset, IEnumerable<T> seq )
      {
         APIInitializer.EnsureAPIInitialized();
         return UnionIterator( hashset, seq );
      }

      public static IEnumerable<T> Union<T>( this IEnumerable<T> seq, HashSet<T> hashset )
      {
         APIInitializer.EnsureAPIInitialized();
         return UnionIterator( hashset, seq );
      }

      public static IEnumerable<T> Union<T>( this HashSet<T> thisHashset, HashSet<T> otherHashset )
      {
         APIInitializer.EnsureAPIInitialized();
         return UnionIterator( thisHashset, otherHashset );
      }

      /// <summary>
      /// Yields every set member first, then the items of seq that are absent from the set, without
      /// removing duplicates among them: {1, 2} with [2, 3, 3] yields 1, 2, 3, 3.
      /// </summary>
      private static IEnumerable<T> UnionIterator<T>( HashSet<T> hashset, IEnumerable<T> seq )
      {
         foreach ( T t in hashset )
         {
            yield return t;
         }
         foreach ( T t in seq )
         {
            if ( !hashset.Contains( t ) )
            {
               yield return t;
            }
         }
      }

      /// <summary>
      /// This method is itself an iterator, so EnsureAPIInitialized runs only when enumeration
      /// begins, not when Except is called. Items of seq that are found in hashset are dropped, and
      /// the rest keep their order and duplicates.
      /// </summary>
      public static IEnumerable<T> Except<T>( this IEnumerable<T> seq, HashSet<T> hashset ) where T : class
      {
         APIInitializer.EnsureAPIInitialized();
         foreach ( T t in seq )
         {
            if ( !hashset.Contains( t ) )
            {
               yield return t;
            }
         }
      }
   }
}

#endregion
