/*
 * Converts between RecordCellType values and the .NET Type objects for the contents of a
 * query-result cell, in both directions. The static readonly fields build each Type once when the
 * class is initialised, and both methods compare against these same instances. The cached types
 * are the code-model interfaces, IEnumerable<T> closed over each of them, Visibility, string,
 * bool, and the numeric primitives with their Nullable forms. GetTypeFromEnumVal is a plain
 * switch. GetEnumValFromType first tries exact matches and then falls back to a type's
 * IEnumerable`1 interface. Anything unmatched becomes Unknow, which maps back to Object, so that
 * round trip does not restore the original type.
 */
using System;
using System.Collections.Generic;
using ObveVio.CodeModel;

namespace ObveVio.CodeQuery
{
    static class RecordCellTypeHelper
    {
        /// <summary>
        /// Object serves as the catch-all. It is returned both for Unknow and for any enum value
        /// the switch does not list.
        /// </summary>
        static readonly Type s_Object = typeof(Object);
        static readonly Type s_Method = typeof(IMethod);
        static readonly Type s_Field = typeof(IField);
        static readonly Type s_Type = typeof(IType);
        static readonly Type s_Namespace = typeof(IPackage);
        static readonly Type s_Assembly = typeof(IProject);

        /// <summary>
        /// MakeGenericType produces the closed type, for example IEnumerable&lt;IMethod&gt;. The ==
        /// tests below rely on the runtime giving out one Type object per type, so a Type obtained
        /// elsewhere for the same closed generic compares equal to this field.
        /// </summary>
        static readonly Type s_Methods = typeof(IEnumerable<>).MakeGenericType(s_Method);
        static readonly Type s_Fields = typeof(IEnumerable<>).MakeGenericType (s_Field);
        static readonly Type s_Types = typeof(IEnumerable<>).MakeGenericType(s_Type);
        static readonly Type s_Namespaces = typeof(IEnumerable<>).MakeGenericType(s_Namespace);
        static readonly Type s_Assemblies = typeof(IEnumerable<>).MakeGenericType(s_Assembly);
        static readonly Type s_Visibility = typeof(Visibility);

        static readonly Type s_String = typeof(String);
        static readonly Type s_Bool = typeof(Boolean);
        /// <summary>
        /// Each Nullable field is a separate Type from its underlying primitive. For example,
        /// typeof(int?) does not equal typeof(int), which is why every numeric kind gets its own
        /// pair of fields and enum values.
        /// </summary>
        static readonly Type s_NullableBool = typeof(Nullable<Boolean>);
        static readonly Type s_Byte = typeof(Byte);
        static readonly Type s_NullableByte = typeof(Nullable<Byte>);
        static readonly Type s_SByte = typeof(SByte);
        static readonly Type s_NullableSByte = typeof(Nullable<SByte>);
        static readonly Type s_Short = typeof(Int16);
        static readonly Type s_NullableShort = typeof(Nullable<Int16>);
        static readonly Type s_UShort = typeof(UInt16);
        static readonly Type s_NullableUShort = typeof(Nullable<UInt16>);
        static readonly Type s_Int = typeof(Int32);
        static readonly Type s_NullableInt = typeof(Nullable<Int32>);
        static readonly Type s_UInt = typeof(UInt32);
        static readonly Type s_NullableUInt = typeof(Nullable<UInt32>);
        static readonly Type s_Long = typeof(Int64);
        static readonly Type s_NullableLong = typeof(Nullable<Int64>);
        static readonly Type s_ULong = typeof(UInt64);
        static readonly Type s_NullableULong = typeof(Nullable<UInt64>);
        static readonly Type s_Float = typeof(Single);
        static readonly Type s_NullableFloat = typeof(Nullable<Single>);
        static readonly Type s_Double = typeof(Double);
        static readonly Type s_NullableDouble = typeof(Nullable<Double>);
        static readonly Type s_Decimal = typeof(Decimal);
        static readonly Type s_NullableDecimal = typeof(Nullable<Decimal>);


        /// <summary>
        /// Picks the cached Type for one enum value. Example: RecordCellType.Packages returns
        /// IEnumerable&lt;IPackage&gt; and RecordCellType.NullableUShort returns
        /// Nullable&lt;UInt16&gt;.
        /// </summary>
        internal static Type GetTypeFromEnumVal(RecordCellType enumVal)
        {
            switch (enumVal)
            {
                case RecordCellType.Unknow:
                    return s_Object;
                case RecordCellType.Method:
                    return s_Method;
                case RecordCellType.Field:
                    return s_Field;
                case RecordCellType.Type:
                    return s_Type;
                case RecordCellType.Namespace:
                    return s_Namespace;
                case RecordCellType.Assembly:
                    return s_Assembly;

                case RecordCellType.Methods:
                    return s_Methods;
                case RecordCellType.Fields:
                    return s_Fields;
                case RecordCellType.Types:
                    return s_Types;
                // The enum names Packages and Projects pair with the s_Namespaces and s_Assemblies
                // fields, which hold IEnumerable<IPackage> and IEnumerable<IProject>.
                case RecordCellType.Packages:
                    return s_Namespaces;
                case RecordCellType.Projects:
                    return s_Assemblies;
                case RecordCellType.Visibility:
                    return s_Visibility;

                case RecordCellType.String:
                    return s_String;
                case RecordCellType.Bool:
                    return s_Bool;
                case RecordCellType.NullableBool:
                    return s_NullableBool;
                case RecordCellType.Byte:
                    return s_Byte;
                case RecordCellType.NullableByte:
                    return s_NullableByte;
                case RecordCellType.SByte:
                    return s_SByte;
                case RecordCellType.NullableSByte:
                    return s_NullableSByte;
                case RecordCellType.Short:
                    return s_Short;
                case RecordCellType.NullableShort:
                    return s_NullableShort;
                case RecordCellType.UShort:
                    return s_UShort;
                case RecordCellType.NullableUShort:
                    return s_NullableUShort;
                case RecordCellType.Int:
                    return s_Int;
                case RecordCellType.NullableInt:
                    return s_NullableInt;
                case RecordCellType.UInt:
                    return s_UInt;
                case RecordCellType.NullableUInt:
                    return s_NullableUInt;
                case RecordCellType.Long:
                    return s_Long;
                case RecordCellType.NullableLong:
                    return s_NullableLong;
                case RecordCellType.ULong:
                    return s_ULong;
                case RecordCellType.NullableULong:
                    return s_NullableULong;
                case RecordCellType.Float:
                    return s_Float;
                case RecordCellType.NullableFloat:
                    return s_NullableFloat;
                case RecordCellType.Double:
                    return s_Double;
                case RecordCellType.NullableDouble:
                    return s_NullableDouble;
                case RecordCellType.Decimal:
                    return s_Decimal;
                case RecordCellType.NullableDecimal:
                    return s_NullableDecimal;

                // An integer cast to RecordCellType that names no listed member also lands here
                // and gets Object, the same as Unknow.
                default:
                    return s_Object;
            }
        }

        /// <summary>
        /// Returns the first matching kind, tested in order: single code-model types, Visibility,
        /// string and the numeric types, then the exact collection types, then the
        /// implemented-interface fallback. A null type fails every == test and then reaches
        /// type.GetInterface, which throws NullReferenceException.
        /// </summary>
        internal static RecordCellType GetEnumValFromType(Type type)
        {
            if (type == s_Method)
            {
                return RecordCellType.Method;
            }

            if (type == s_Field)
            {
                return RecordCellType.Field;
            }

            if (type == s_Type)
            {
                return RecordCellType.Type;
            }

            if (type == s_Namespace)
            {
                return RecordCellType.Namespace;
            }

            if (type == s_Assembly)
            {
                return RecordCellType.Assembly;
            }

            if (type == s_Visibility)
            {
                return RecordCellType.Visibility;
            }

            // String is matched here, before the fallback. Otherwise, because string implements
            // IEnumerable<char>, it would reach the interface lookup, which would find no match
            // and return Unknow.
            if (type == s_String)
            {
                return RecordCellType.String;
            }

            if (type == s_Bool)
            {
                return RecordCellType.Bool;
            }

            if (type == s_NullableBool)
            {
                return RecordCellType.NullableBool;
            }

            if (type == s_Byte)
            {
                return RecordCellType.Byte;
            }

            if (type == s_NullableByte)
            {
                return RecordCellType.NullableByte;
            }

            if (type == s_SByte)
            {
                return RecordCellType.SByte;
            }

            if (type == s_NullableSByte)
            {
                return RecordCellType.NullableSByte;
            }

            if (type == s_Short)
            {
                return RecordCellType.Short;
            }

            if (type == s_NullableShort)
            {
                return RecordCellType.NullableShort;
            }

            if (type == s_UShort)
            {
                return RecordCellType.UShort;
            }

            if (type == s_NullableUShort)
            {
                return RecordCellType.NullableUShort;
            }

            if (type == s_Int)
            {
                return RecordCellType.Int;
            }

            if (type == s_NullableInt)
            {
                return RecordCellType.NullableInt;
            }

            if (type == s_UInt)
            {
                return RecordCellType.UInt;
            }

            if (type == s_NullableUInt)
            {
                return RecordCellType.NullableUInt;
            }

            if (type == s_Long)
            {
                return RecordCellType.Long;
            }

            if (type == s_NullableLong)
            {
                return RecordCellType.NullableLong;
            }

            if (type == s_ULong)
            {
                return RecordCellType.ULong;
            }

            if (type == s_NullableULong)
            {
                return RecordCellType.NullableULong;
            }

            if (type == s_Float)
            {
                return RecordCellType.Float;
            }

            if (type == s_NullableFloat)
            {
                return RecordCellType.NullableFloat;
            }

            if (type == s_Double)
            {
                return RecordCellType.Double;
            }

            if (type == s_NullableDouble)
            {
                return RecordCellType.NullableDouble;
            }

            if (type == s_Decimal)
            {
                return RecordCellType.Decimal;
            }

            if (type == s_NullableDecimal)
            {
                return RecordCellType.NullableDecimal;
            }

            // Exact checks are needed for the collection interfaces themselves. GetInterface
            // called on an interface type searches only the interfaces it inherits, so
            // IEnumerable<IMethod> passed directly would not find itself below.
            if (type == s_Methods)
            {
                return RecordCellType.Methods;
            }

            if (type == s_Fields)
            {
                return RecordCellType.Fields;
            }

            if (type == s_Types)
            {
                return RecordCellType.Types;
            }

            if (type == s_Namespaces)
            {
                return RecordCellType.Packages;
            }

            if (type == s_Assemblies)
            {
                return RecordCellType.Projects;
            }

            // GetInterface searches by name for a generic IEnumerable with one type argument.
            // Example: List<IType> yields IEnumerable<IType>, which equals s_Types, so the result
            // is Types. A type implementing IEnumerable<T> for two different T makes this call
            // throw AmbiguousMatchException.
            Type interfaceImplemented = type.GetInterface("IEnumerable`1");
            if (interfaceImplemented != null)
            {
                if (interfaceImplemented == s_Methods)
                {
                    return RecordCellType.Methods;
                }

                if (interfaceImplemented == s_Fields)
                {
                    return RecordCellType.Fields;
                }

                if (interfaceImplemented == s_Types)
                {
                    return RecordCellType.Types;
                }

                if (interfaceImplemented == s_Namespaces)
                {
                    return RecordCellType.Packages;
                }

                if (interfaceImplemented == s_Assemblies)
                {
                    return RecordCellType.Projects;
                }
            }

            // Reached by object, char, DateTime, enums other than Visibility, and collections of
            // any other element type. For example, List<int> and IEnumerable<ICodeElement> both
            // end here.
            return RecordCellType.Unknow;
        }
    }
}
