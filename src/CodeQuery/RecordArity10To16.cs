/*
 * Provides the fixed-size record classes for 10 through 16 cells, one sealed generic class per
 * arity, each deriving from RecordBase. Every cell lives in its own public readonly field whose
 * type is the matching generic argument, so a record's cells cannot change once it is built. A
 * static constructor maps each generic argument to a RecordCellType once per closed generic type
 * and stores the results in a shared array. The indexer pairs that array with the field value to
 * build a RecordCellValue. CreateBrotherInstance builds a new record of the same closed type from
 * an object array, checking its length against the arity and casting each element to its
 * position's type.
 */
namespace ObveVio.CodeQuery
{
	using System;

	/// <summary>
	/// Ten-cell record; its closed generic type, for example one with T0 = int and T1 = string,
	/// fixes both the field types and the shared cell-type table.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> : RecordBase
	{
		#region Generic contract (auto-generated).		
		/// <summary>
		/// Cells are public readonly fields, set only by the internal constructor; m_P0 is what
		/// index 0 returns and m_P9 is what index 9 returns.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;

		/// <summary>
		/// One RecordCellType per position, indexed like the cells; being static in a generic
		/// class, there is a separate array for each closed type, shared by all of its instances.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// Leaves all ten cells at default(T), so a reference-typed cell is null and an int cell is
		/// 0.
		/// </summary>
		public Record() { }
		/// <summary>
		/// This internal constructor copies each argument into the field of the same position;
		/// CreateBrotherInstance is one caller that builds populated records through it.
		/// </summary>
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; }

		/// <summary>
		/// The number of cells, which also bounds the indexer and is the exact length
		/// CreateBrotherInstance demands.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 10;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
 				// Rejects negative indexes before the switch; without this check and the next one,
 				// the switch's default branch would answer any bad index with cell 0.
 				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");  
 				// Upper bound: with ten cells, indexes 0 to 9 pass and 10 throws.
 				if (index >= 10) throw new ArgumentOutOfRangeException("index", "For a record with 10 cells, index must be strictly lower than 10.");
			
			switch (index)
			{
				// The default branch serves index 0, because after the checks above, 0 is the only
				// value that matches no case label.
				default: 
				 {
					return new RecordCellValue(m_P0, s_RecordCellType[0]);
				}
				case 1: 
				 {
					return new RecordCellValue(m_P1, s_RecordCellType[1]);
				}
				case 2: 
				 {
					return new RecordCellValue(m_P2, s_RecordCellType[2]);
				}
				case 3: 
				 {
					return new RecordCellValue(m_P3, s_RecordCellType[3]);
				}
				case 4: 
				 {
					return new RecordCellValue(m_P4, s_RecordCellType[4]);
				}
				case 5: 
				 {
					return new RecordCellValue(m_P5, s_RecordCellType[5]);
				}
				case 6: 
				 {
					return new RecordCellValue(m_P6, s_RecordCellType[6]);
				}
				case 7: 
				 {
					return new RecordCellValue(m_P7, s_RecordCellType[7]);
				}
				case 8: 
				 {
					return new RecordCellValue(m_P8, s_RecordCellType[8]);
				}
				case 9: 
				 {
					return new RecordCellValue(m_P9, s_RecordCellType[9]);
				}
			}
			}
		}
		#endregion

		/// <summary>
		/// Builds a new ten-cell record of this same closed type from an untyped array; the
		/// receiver's own cells are not read, only its generic arguments matter.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// A length other than 10 throws before any cast, so a short array never reaches an
			// index error further down.
			if (parameters.Length != 10) { throw new ArgumentException("parameters.Length must be equals to 10", "parameters"); }
			// Each element is cast to its position's type: a boxed int at position 0 with T0 =
			// long throws InvalidCastException because unboxing needs the exact type, and a null
			// element throws NullReferenceException when its type is a non-nullable value type.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9]);
		}

		/// <summary>
		/// Runs once per closed generic type, before its first instance is created or a static
		/// member is used, so the table is filled before any indexer call; an exception here
		/// surfaces as TypeInitializationException on later uses of that type.
		/// </summary>
		static Record()
		{
			// The array length must equal the arity, since the indexer reads positions 0 to 9 from
			// it.
			s_RecordCellType = new RecordCellType[10];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
		}
	}
	/// <summary>
	/// Eleven-cell record: the same layout as the ten-cell class, plus m_P10 of type T10.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : RecordBase
	{
		#region Generic contract (auto-generated).		
		/// <summary>
		/// Cell fields m_P0 to m_P10, one per generic argument and in the same order, readonly
		/// after construction.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;

		/// <summary>
		/// Per-position cell types for this closed type, filled by the static constructor and never
		/// replaced, since the field is readonly.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// With no arguments all eleven cells stay at their defaults, and the indexer still returns
		/// them paired with the table's cell types.
		/// </summary>
		public Record() { }
		/// <summary>
		/// Argument order matters: p10 lands in m_P10, which index 10 reads back.
		/// </summary>
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; }

		/// <summary>
		/// Constant 11, one more than the highest case label, 10.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 11;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
 				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");  
 				// Index 11 throws here; index 10 passes and reaches case 10.
 				if (index >= 11) throw new ArgumentOutOfRangeException("index", "For a record with 11 cells, index must be strictly lower than 11.");
			
			switch (index)
			{
				// Only index 0 gets here; every other valid index, from 1 to 10, has its own case.
				default: 
				 {
					return new RecordCellValue(m_P0, s_RecordCellType[0]);
				}
				case 1: 
				 {
					return new RecordCellValue(m_P1, s_RecordCellType[1]);
				}
				case 2: 
				 {
					return new RecordCellValue(m_P2, s_RecordCellType[2]);
				}
				case 3: 
				 {
					return new RecordCellValue(m_P3, s_RecordCellType[3]);
				}
				case 4: 
				 {
					return new RecordCellValue(m_P4, s_RecordCellType[4]);
				}
				case 5: 
				 {
					return new RecordCellValue(m_P5, s_RecordCellType[5]);
				}
				case 6: 
				 {
					return new RecordCellValue(m_P6, s_RecordCellType[6]);
				}
				case 7: 
				 {
					return new RecordCellValue(m_P7, s_RecordCellType[7]);
				}
				case 8: 
				 {
					return new RecordCellValue(m_P8, s_RecordCellType[8]);
				}
				case 9: 
				 {
					return new RecordCellValue(m_P9, s_RecordCellType[9]);
				}
				// The last cell pairs m_P10 with s_RecordCellType[10], the entry filled from
				// typeof(T10).
				case 10: 
				 {
					return new RecordCellValue(m_P10, s_RecordCellType[10]);
				}
			}
			}
		}
		#endregion

		/// <summary>
		/// Same contract as the other arities, with eleven as the required length.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// An array of 10 elements, for example, throws ArgumentException here and never
			// reaches the read of parameters[10].
			if (parameters.Length != 11) { throw new ArgumentException("parameters.Length must be equals to 11", "parameters"); }
			// Arguments are evaluated left to right, so the first mismatched element decides which
			// exception is thrown, and no record is built.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10]);
		}

		/// <summary>
		/// Fills the eleven-entry table in position order, from typeof(T0) to typeof(T10).
		/// </summary>
		static Record()
		{
			s_RecordCellType = new RecordCellType[11];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
		}
	}
	/// <summary>
	/// Twelve-cell record; the generic arguments T0 to T11 give the field types and the cell types
	/// at positions 0 to 11.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> : RecordBase
	{
		#region Generic contract (auto-generated).		
		/// <summary>
		/// The fields are public, so code can read m_P11 directly with its static type instead of
		/// going through the indexer and RecordCellValue.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;
		public readonly T11 m_P11;

		/// <summary>
		/// Indexed by cell position; entry 11 describes m_P11.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// With no arguments every cell is default(T); for a bool cell that is false.
		/// </summary>
		public Record() { }
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10, T11 p11) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; m_P11 = p11; }

		/// <summary>
		/// Twelve, which is the size of the cell-type table and the length CreateBrotherInstance
		/// requires.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 12;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
 				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");  
 				// Upper bound check: 12 is rejected and 11 is the last valid index.
 				if (index >= 12) throw new ArgumentOutOfRangeException("index", "For a record with 12 cells, index must be strictly lower than 12.");
			
			switch (index)
			{
				// The index 0 case, reached through default because the range checks exclude every
				// other unmatched value.
				default: 
				 {
					return new RecordCellValue(m_P0, s_RecordCellType[0]);
				}
				case 1: 
				 {
					return new RecordCellValue(m_P1, s_RecordCellType[1]);
				}
				case 2: 
				 {
					return new RecordCellValue(m_P2, s_RecordCellType[2]);
				}
				case 3: 
				 {
					return new RecordCellValue(m_P3, s_RecordCellType[3]);
				}
				case 4: 
				 {
					return new RecordCellValue(m_P4, s_RecordCellType[4]);
				}
				case 5: 
				 {
					return new RecordCellValue(m_P5, s_RecordCellType[5]);
				}
				case 6: 
				 {
					return new RecordCellValue(m_P6, s_RecordCellType[6]);
				}
				case 7: 
				 {
					return new RecordCellValue(m_P7, s_RecordCellType[7]);
				}
				case 8: 
				 {
					return new RecordCellValue(m_P8, s_RecordCellType[8]);
				}
				case 9: 
				 {
					return new RecordCellValue(m_P9, s_RecordCellType[9]);
				}
				case 10: 
				 {
					return new RecordCellValue(m_P10, s_RecordCellType[10]);
				}
				case 11: 
				 {
					return new RecordCellValue(m_P11, s_RecordCellType[11]);
				}
			}
			}
		}
		#endregion

		/// <summary>
		/// Produces a fresh record; existing records keep their values, since their fields are
		/// readonly.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// Null was rejected above, so Length is never read on a null array; anything but 12
			// elements throws.
			if (parameters.Length != 12) { throw new ArgumentException("parameters.Length must be equals to 12", "parameters"); }
			// Element 11 goes to T11; a string there when T11 is int throws InvalidCastException.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10], (T11)parameters[11]);
		}

		/// <summary>
		/// Builds a table of 12 entries, filled once for this closed type.
		/// </summary>
		static Record()
		{
			s_RecordCellType = new RecordCellType[12];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
			s_RecordCellType[11] = RecordCellTypeHelper.GetEnumValFromType(typeof(T11));
		}
	}
	/// <summary>
	/// Thirteen-cell record with the same parts: typed fields, a per-type cell-type table, a
	/// bounds-checked indexer and an array-based factory.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> : RecordBase
	{
		#region Generic contract (auto-generated).		
		/// <summary>
		/// m_P0 to m_P12 hold the cells, and the indexer reads them by position.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;
		public readonly T11 m_P11;
		public readonly T12 m_P12;

		/// <summary>
		/// Shared by all thirteen-cell records with the same generic arguments; two records that
		/// differ only in T0, say int against long, use two separate tables.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// Leaves all thirteen cells at their type defaults.
		/// </summary>
		public Record() { }
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10, T11 p11, T12 p12) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; m_P11 = p11; m_P12 = p12; }

		/// <summary>
		/// Constant 13, the cell count.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 13;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
 				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");  
 				// Index 13 throws here; index 12 is the last cell.
 				if (index >= 13) throw new ArgumentOutOfRangeException("index", "For a record with 13 cells, index must be strictly lower than 13.");
			
			switch (index)
			{
				// Index 0 lands here, since the checks above leave no other value outside the case
				// labels.
				default: 
				 {
					return new RecordCellValue(m_P0, s_RecordCellType[0]);
				}
				case 1: 
				 {
					return new RecordCellValue(m_P1, s_RecordCellType[1]);
				}
				case 2: 
				 {
					return new RecordCellValue(m_P2, s_RecordCellType[2]);
				}
				case 3: 
				 {
					return new RecordCellValue(m_P3, s_RecordCellType[3]);
				}
				case 4: 
				 {
					return new RecordCellValue(m_P4, s_RecordCellType[4]);
				}
				case 5: 
				 {
					return new RecordCellValue(m_P5, s_RecordCellType[5]);
				}
				case 6: 
				 {
					return new RecordCellValue(m_P6, s_RecordCellType[6]);
				}
				case 7: 
				 {
					return new RecordCellValue(m_P7, s_RecordCellType[7]);
				}
				case 8: 
				 {
					return new RecordCellValue(m_P8, s_RecordCellType[8]);
				}
				case 9: 
				 {
					return new RecordCellValue(m_P9, s_RecordCellType[9]);
				}
				case 10: 
				 {
					return new RecordCellValue(m_P10, s_RecordCellType[10]);
				}
				case 11: 
				 {
					return new RecordCellValue(m_P11, s_RecordCellType[11]);
				}
				// Cell 12 is the last one, and its type entry comes from typeof(T12).
				case 12: 
				 {
					return new RecordCellValue(m_P12, s_RecordCellType[12]);
				}
			}
			}
		}
		#endregion

		/// <summary>
		/// Factory for a thirteen-cell record of this closed type, fed by an untyped array.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// Exactly 13 elements are accepted; for example, 14 throws here even if the first 13
			// would fit.
			if (parameters.Length != 13) { throw new ArgumentException("parameters.Length must be equals to 13", "parameters"); }
			// A null element is accepted where the position's type is a reference type or a
			// Nullable value type, and is stored as null.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10], (T11)parameters[11], (T12)parameters[12]);
		}

		/// <summary>
		/// Each position is resolved through RecordCellTypeHelper once here, so indexer calls only
		/// read the stored results.
		/// </summary>
		static Record()
		{
			s_RecordCellType = new RecordCellType[13];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
			s_RecordCellType[11] = RecordCellTypeHelper.GetEnumValFromType(typeof(T11));
			s_RecordCellType[12] = RecordCellTypeHelper.GetEnumValFromType(typeof(T12));
		}
	}

	/// <summary>
	/// Fourteen-cell record; its indexer's switch uses single-line cases but behaves like the
	/// smaller arities.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> : RecordBase
	{
		#region Generic contract (auto-generated).
		/// <summary>
		/// Cells m_P0 to m_P13, one field per generic argument.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;
		public readonly T11 m_P11;
		public readonly T12 m_P12;
		public readonly T13 m_P13;

		/// <summary>
		/// Fourteen entries, one per cell, built by the static constructor before any instance can
		/// use them.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// The parameterless constructor leaves all 14 cells at their type defaults.
		/// </summary>
		public Record() { }
		/// <summary>
		/// Copies p0 to p13 into m_P0 to m_P13 by position.
		/// </summary>
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10, T11 p11, T12 p12, T13 p13) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; m_P11 = p11; m_P12 = p12; m_P13 = p13; }

		/// <summary>
		/// Fourteen, matching the table size and the last case label, 13, plus one.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 14;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
				// Negative indexes are rejected first, so the default branch below never sees
				// them.
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 13 pass; 14 or more throws.
				if (index >= 14) throw new ArgumentOutOfRangeException("index", "For a record with 14 cells, index must be strictly lower than 14.");

				switch (index)
				{
					// Default covers only index 0 here, and does so only because of the two checks
					// above.
					default: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					case 7: return new RecordCellValue(m_P7, s_RecordCellType[7]);
					case 8: return new RecordCellValue(m_P8, s_RecordCellType[8]);
					case 9: return new RecordCellValue(m_P9, s_RecordCellType[9]);
					case 10: return new RecordCellValue(m_P10, s_RecordCellType[10]);
					case 11: return new RecordCellValue(m_P11, s_RecordCellType[11]);
					case 12: return new RecordCellValue(m_P12, s_RecordCellType[12]);
					case 13: return new RecordCellValue(m_P13, s_RecordCellType[13]);
				}
			}
		}
		#endregion

		/// <summary>
		/// Creates a new fourteen-cell record of this closed type from an object array.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// The length must be exactly 14 before any element is read.
			if (parameters.Length != 14) { throw new ArgumentException("parameters.Length must be equals to 14", "parameters"); }
			// Casts follow argument order from position 0 to 13, and the first failed cast ends
			// the call with no record built.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10], (T11)parameters[11], (T12)parameters[12], (T13)parameters[13]);
		}

		/// <summary>
		/// Fills the table once for this closed type; later instances reuse it.
		/// </summary>
		static Record()
		{
			// The length must stay equal to the arity, or the indexer would fail with an index
			// error when reading a cell's type.
			s_RecordCellType = new RecordCellType[14];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
			s_RecordCellType[11] = RecordCellTypeHelper.GetEnumValFromType(typeof(T11));
			s_RecordCellType[12] = RecordCellTypeHelper.GetEnumValFromType(typeof(T12));
			s_RecordCellType[13] = RecordCellTypeHelper.GetEnumValFromType(typeof(T13));
		}
	}


	/// <summary>
	/// Fifteen-cell record; positions 0 to 14 map to T0 to T14.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14> : RecordBase
	{
		#region Generic contract (auto-generated).
		/// <summary>
		/// Readonly cells m_P0 to m_P14, assigned only in the internal constructor.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;
		public readonly T11 m_P11;
		public readonly T12 m_P12;
		public readonly T13 m_P13;
		public readonly T14 m_P14;

		/// <summary>
		/// Cell types for positions 0 to 14, one array per closed type.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// The parameterless constructor leaves all 15 cells at their type defaults.
		/// </summary>
		public Record() { }
		/// <summary>
		/// Stores each of the fifteen arguments in the field of the same position.
		/// </summary>
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10, T11 p11, T12 p12, T13 p13, T14 p14) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; m_P11 = p11; m_P12 = p12; m_P13 = p13; m_P14 = p14; }

		/// <summary>
		/// Constant 15.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 15;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// With fifteen cells, index 15 throws, and 14 reaches the last case.
				if (index >= 15) throw new ArgumentOutOfRangeException("index", "For a record with 15 cells, index must be strictly lower than 15.");

				switch (index)
				{
					// Serves index 0, the only valid value without a case label.
					default: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					case 7: return new RecordCellValue(m_P7, s_RecordCellType[7]);
					case 8: return new RecordCellValue(m_P8, s_RecordCellType[8]);
					case 9: return new RecordCellValue(m_P9, s_RecordCellType[9]);
					case 10: return new RecordCellValue(m_P10, s_RecordCellType[10]);
					case 11: return new RecordCellValue(m_P11, s_RecordCellType[11]);
					case 12: return new RecordCellValue(m_P12, s_RecordCellType[12]);
					case 13: return new RecordCellValue(m_P13, s_RecordCellType[13]);
					case 14: return new RecordCellValue(m_P14, s_RecordCellType[14]);
				}
			}
		}
		#endregion

		/// <summary>
		/// Builds a fifteen-cell sibling of the same closed type from an untyped array.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// Any length but 15 throws ArgumentException naming parameters.
			if (parameters.Length != 15) { throw new ArgumentException("parameters.Length must be equals to 15", "parameters"); }
			// A wrongly typed or null element for a non-nullable value type throws during the
			// cast, as with the other arities.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10], (T11)parameters[11], (T12)parameters[12], (T13)parameters[13], (T14)parameters[14]);
		}

		static Record()
		{
			// The table holds 15 entries, read by the indexer at the same positions as the cells.
			s_RecordCellType = new RecordCellType[15];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
			s_RecordCellType[11] = RecordCellTypeHelper.GetEnumValFromType(typeof(T11));
			s_RecordCellType[12] = RecordCellTypeHelper.GetEnumValFromType(typeof(T12));
			s_RecordCellType[13] = RecordCellTypeHelper.GetEnumValFromType(typeof(T13));
			s_RecordCellType[14] = RecordCellTypeHelper.GetEnumValFromType(typeof(T14));
		}
	}


	/// <summary>
	/// Sixteen-cell record, the largest arity in this set; it follows the same pattern as the
	/// fifteen-cell class, with T15 added.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15> : RecordBase
	{
		#region Generic contract (auto-generated).
		/// <summary>
		/// Readonly cells m_P0 to m_P15, one per generic argument.
		/// </summary>
		public readonly T0 m_P0;
		public readonly T1 m_P1;
		public readonly T2 m_P2;
		public readonly T3 m_P3;
		public readonly T4 m_P4;
		public readonly T5 m_P5;
		public readonly T6 m_P6;
		public readonly T7 m_P7;
		public readonly T8 m_P8;
		public readonly T9 m_P9;
		public readonly T10 m_P10;
		public readonly T11 m_P11;
		public readonly T12 m_P12;
		public readonly T13 m_P13;
		public readonly T14 m_P14;
		public readonly T15 m_P15;

		/// <summary>
		/// Sixteen cell types, computed once per closed type by the static constructor.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType;

		/// <summary>
		/// The parameterless constructor leaves all 16 cells at their type defaults.
		/// </summary>
		public Record() { }
		/// <summary>
		/// Copies p0 to p15 into the matching fields, so index i later returns the value given as
		/// pi.
		/// </summary>
		internal Record(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8, T9 p9, T10 p10, T11 p11, T12 p12, T13 p13, T14 p14, T15 p15) { m_P0 = p0; m_P1 = p1; m_P2 = p2; m_P3 = p3; m_P4 = p4; m_P5 = p5; m_P6 = p6; m_P7 = p7; m_P8 = p8; m_P9 = p9; m_P10 = p10; m_P11 = p11; m_P12 = p12; m_P13 = p13; m_P14 = p14; m_P15 = p15; }

		/// <summary>
		/// Sixteen, which bounds the indexer and the factory's array length.
		/// </summary>
		public override int RecordArity
		{
			get
			{
				return 16;
			}
		}

		public override RecordCellValue this[int index]
		{
			get
			{
				// Negative indexes throw before the switch.
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Index 16 or above throws; 15 is the last valid index.
				if (index >= 16) throw new ArgumentOutOfRangeException("index", "For a record with 16 cells, index must be strictly lower than 16.");

				switch (index)
				{
					// Reached only for index 0, every other valid index having its own case.
					default: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					case 7: return new RecordCellValue(m_P7, s_RecordCellType[7]);
					case 8: return new RecordCellValue(m_P8, s_RecordCellType[8]);
					case 9: return new RecordCellValue(m_P9, s_RecordCellType[9]);
					case 10: return new RecordCellValue(m_P10, s_RecordCellType[10]);
					case 11: return new RecordCellValue(m_P11, s_RecordCellType[11]);
					case 12: return new RecordCellValue(m_P12, s_RecordCellType[12]);
					case 13: return new RecordCellValue(m_P13, s_RecordCellType[13]);
					case 14: return new RecordCellValue(m_P14, s_RecordCellType[14]);
					// The final cell, paired with the type computed from typeof(T15).
					case 15: return new RecordCellValue(m_P15, s_RecordCellType[15]);
				}
			}
		}
		#endregion

		/// <summary>
		/// Makes a new sixteen-cell record of this closed type; the receiver's cells are not used.
		/// </summary>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null) { throw new ArgumentNullException("parameters"); }
			// The length must be exactly 16, checked before any cast.
			if (parameters.Length != 16) { throw new ArgumentException("parameters.Length must be equals to 16", "parameters"); }
			// Each element is cast to its position's type, from T0 to T15, and the first failed
			// cast ends the call.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>((T0)parameters[0], (T1)parameters[1], (T2)parameters[2], (T3)parameters[3], (T4)parameters[4], (T5)parameters[5], (T6)parameters[6], (T7)parameters[7], (T8)parameters[8], (T9)parameters[9], (T10)parameters[10], (T11)parameters[11], (T12)parameters[12], (T13)parameters[13], (T14)parameters[14], (T15)parameters[15]);
		}

		static Record()
		{
			// A 16-entry table; its entries line up with m_P0 to m_P15.
			s_RecordCellType = new RecordCellType[16];
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
			s_RecordCellType[9] = RecordCellTypeHelper.GetEnumValFromType(typeof(T9));
			s_RecordCellType[10] = RecordCellTypeHelper.GetEnumValFromType(typeof(T10));
			s_RecordCellType[11] = RecordCellTypeHelper.GetEnumValFromType(typeof(T11));
			s_RecordCellType[12] = RecordCellTypeHelper.GetEnumValFromType(typeof(T12));
			s_RecordCellType[13] = RecordCellTypeHelper.GetEnumValFromType(typeof(T13));
			s_RecordCellType[14] = RecordCellTypeHelper.GetEnumValFromType(typeof(T14));
			s_RecordCellType[15] = RecordCellTypeHelper.GetEnumValFromType(typeof(T15));
		}
	}
}
