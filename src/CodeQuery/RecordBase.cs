/*
 * Supports query result records with 1 to 16 cells. RecordCellValue pairs an untyped value with
 * its RecordCellType, and RecordBase is the base for the generic Record types, which expose their
 * cells by index. A static constructor goes through the sixteen open generic Record types once,
 * caching for each one the metadata tokens of its non-public instance constructor and of its
 * fields m_P0 up to m_P(arity-1). The static helpers then convert between an arity and a type name
 * of the form Record`n, and look up the cached field tokens by arity minus one.
 */
using System;
using System.Reflection;

namespace ObveVio.CodeQuery
{
    public class RecordCellValue
    {
        /// <summary>
        /// These public readonly fields are set only by the constructor, and because the value is
        /// stored as object, a value-type argument is boxed.
        /// </summary>
        public readonly object m_UntypedValue;
        public readonly RecordCellType m_RecordCellType;

        internal RecordCellValue(object untypedValue, RecordCellType recordCellType)
        {
            m_UntypedValue = untypedValue;
            m_RecordCellType = recordCellType;
        }

        /// <summary>
        /// A cell with no value, of kind Unknow.
        /// </summary>
        internal RecordCellValue() : this(null, RecordCellType.Unknow)
        {
        }
    }

    public abstract class RecordBase
    {
        /// <summary>
        /// The maximum arity of a <see cref="IRecord"/> type.
        /// </summary>
        public const int MAX_ARITY = 16;

        /// <summary>
        /// Slot i holds the open generic type for arity i + 1, so Record&lt;,&gt;, which has two
        /// parameters, is at index 1.
        /// </summary>
        internal static readonly Type[] RecordTypes;
        internal static readonly int[][] s_RecordTypesFieldsMetadatoken;
        internal static readonly int[] s_RecordTypesCtorMetadatoken = new int[MAX_ARITY];

        public abstract int RecordArity { get; }

        public abstract RecordCellValue this[int index] { get; }

        internal abstract RecordBase CreateBrotherInstance(object[] parameters);
        
        static RecordBase()
        {
            RecordTypes = new Type[]
            {
                typeof(Record<>),
                typeof(Record<,>),
                typeof(Record<,,>),
                typeof(Record<,,,>),
                typeof(Record<,,,,>),
                typeof(Record<,,,,,>),
                typeof(Record<,,,,,,>),
                typeof(Record<,,,,,,,>),
                typeof(Record<,,,,,,,,>),
                typeof(Record<,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,,,,,>),
                typeof(Record<,,,,,,,,,,,,,,,>)
            };            

            s_RecordTypesFieldsMetadatoken = new int[MAX_ARITY][];

            for(int arity=1; arity <= MAX_ARITY; arity++)
            {
                Type recordType = RecordTypes[arity - 1];

                // Get metadata token for constructor:
                
                var ctors = recordType.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic);
                // Takes the first non-public instance constructor, so each Record type is expected
                // to declare one; if there is none, ctors[0] throws IndexOutOfRangeException and
                // the type initializer fails.
                ConstructorInfo ctorInfo = ctors[0];

                s_RecordTypesCtorMetadatoken[arity - 1] = ctorInfo.MetadataToken;

                // Get metadata tokens for fields:

                var fieldsMetadatoken = new int[arity];
                s_RecordTypesFieldsMetadatoken[arity - 1] = fieldsMetadatoken;                

                for (int fieldIndex = 0; fieldIndex < arity; fieldIndex++)
                {
                    // Fields are looked up by the names m_P0, m_P1 and so on, so arity 3 uses m_P0
                    // to m_P2. GetField without binding flags finds only public fields, so a
                    // missing or non-public field returns null and the next line throws.
                    FieldInfo fieldInfo = recordType.GetField("m_P" + fieldIndex);
                    fieldsMetadatoken[fieldIndex] = fieldInfo.MetadataToken;
                }
            }
        }

        internal static string GetRecordTypeName(int arity)
        {
            // For example, arity 4 gives Record`4, the runtime name of a generic type with four
            // parameters; the arity is not checked against 1 to 16.
            return "Record`" + arity;
        }

        internal static int GetRecordFieldMetadataToken(int arity, int fieldIndex)
        {
            // For example, arity 2 and field 1 read s_RecordTypesFieldsMetadatoken[1][1]. An arity
            // of 0 or above 16, or a field index at or past the arity, throws
            // IndexOutOfRangeException.
            return s_RecordTypesFieldsMetadatoken[arity - 1][fieldIndex];
        }

        internal static bool IsRecordTypeName(string typeName)
        {
            // Accepts exactly the sixteen names that GetRecordTypeName produces for arities 1 to
            // 16; any other string, including null, falls to default and returns false.
            switch (typeName)
            {
                case "Record`1":
                case "Record`2":
                case "Record`3":
                case "Record`4":
                case "Record`5":
                case "Record`6":
                case "Record`7":
                case "Record`8":
                case "Record`9":
                case "Record`10":
                case "Record`11":
                case "Record`12":
                case "Record`13":
                case "Record`14":
                case "Record`15":
                case "Record`16":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Inverse of GetRecordTypeName: it returns -1 for every name that IsRecordTypeName
        /// rejects, so one call both tests the name and gives the arity.
        /// </summary>
        internal static int GetRecordArity(string typeName)
        {
            switch (typeName)
            {
                case "Record`1":
                    return 1;
                case "Record`2":
                    return 2;
                case "Record`3":
                    return 3;
                case "Record`4":
                    return 4;
                case "Record`5":
                    return 5;
                case "Record`6":
                    return 6;
                case "Record`7":
                    return 7;
                case "Record`8":
                    return 8;
                case "Record`9":
                    return 9;
                case "Record`10":
                    return 10;
                case "Record`11":
                    return 11;
                case "Record`12":
                    return 12;
                case "Record`13":
                    return 13;
                case "Record`14":
                    return 14;
                case "Record`15":
                    return 15;
                case "Record`16":
                    return MAX_ARITY;
                default:
                    return -1;
            }
        }
    }
}
