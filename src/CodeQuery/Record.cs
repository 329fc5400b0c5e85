namespace ObveVio.CodeQuery
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;



	/// <summary>
	/// Row of one typed value. Every instance of the same closed type shares one table of cell
	/// kinds, built once in the static constructor, so a row stores only its own value.
	/// </summary>
	public sealed class Record<T0> : RecordBase
	{
		///<summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		internal Record(
			T0 p0)
		{
			// The field is readonly, so this constructor and the declaration are the only places
			// it can be set. A row never changes after it is built.
			m_P0 = p0;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			// This must match the length of s_RecordCellType and the count checked in
			// CreateBrotherInstance. The indexer and brother creation both rely on all three
			// agreeing.
			get { return 1; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			// Hides the getter from IntelliSense. It is still public and callable.
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				// Negative indexes are rejected first, so the switch below only ever sees 0 or
				// higher.
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// The upper bound is RecordArity minus one. For this row, any index from 1 up
				// throws before the switch.
				if (index > 0) throw new ArgumentOutOfRangeException("index", "For a record with 1 cells, index must be strictly lower than 1.");

				// Each case pairs a value with the cell kind cached for the same position. Index 0
				// goes with s_RecordCellType[0], which was computed from typeof(T0).
				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					default:
						// After both range checks, the default branch cannot be reached with valid
						// input.
						Debug.Assert(true);
						break;
				}

				// Only reached through the default branch. It returns a default-constructed cell
				// value.
				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			// The null check comes before the length check, so a null array fails with
			// ArgumentNullException rather than NullReferenceException.
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The length must equal RecordArity exactly. Extra values are not ignored and missing
			// ones are not filled in.
			if (parameters.Length != 1)
				throw new ArgumentException("parameters.Length must be equals to 1", "parameters");

			// The cast is an unbox or reference cast with no conversion. A boxed int for T0 ==
			// long throws InvalidCastException. A null for a value-type T0 throws
			// NullReferenceException. A null for a reference-type T0 is kept as null.
			return new Record<T0>((T0)parameters[0]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;

		/// <summary>
		/// Per closed generic type, not per instance. Record&lt;int&gt; and Record&lt;string&gt;
		/// each get their own table.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[1];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			// The runtime runs this once per closed type, before first use. The indexer can
			// therefore read s_RecordCellType without checking whether it is filled.
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
		}

	}


	/// <summary>
	/// Two-value row. It follows the same rules as the one-value form, with positions 0 and 1.
	/// </summary>
	public sealed class Record<T0, T1> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		internal Record(
			T0 p0, 
			T1 p1)
		{
			// Values are stored in parameter order. Position 0 is always p0 and position 1 is
			// always p1, and the indexer reads them back in that order.
			m_P0 = p0;
			m_P1 = p1;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			// This must equal the size of s_RecordCellType (2) and the length required by
			// CreateBrotherInstance.
			get { return 2; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Valid indexes are 0 and 1. An index of 2 or more throws here, so the switch only
				// sees valid positions.
				if (index > 1) throw new ArgumentOutOfRangeException("index", "For a record with 2 cells, index must be strictly lower than 2.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// Requires exactly two values, for example { "a", 5 } for Record<string, int>.
			if (parameters.Length != 2)
				throw new ArgumentException("parameters.Length must be equals to 2", "parameters");

			// Each element is cast to the type parameter at its position. A wrong type at any
			// position throws, and no row is returned.
			return new Record<T0, T1>((T0)parameters[0],
(T1)parameters[1]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;

		/// <summary>
		/// Two slots, filled in position order by the static constructor.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[2];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			// The kind for each position comes only from its type parameter and never from the
			// stored value. A null string still reports the kind mapped from string.
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
		}

	}


	/// <summary>
	/// Three-value row with positions 0 to 2.
	/// </summary>
	public sealed class Record<T0, T1, T2> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 3; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Upper bound 2. For example, index 3 throws, with a message that names the three
				// cells.
				if (index > 2) throw new ArgumentOutOfRangeException("index", "For a record with 3 cells, index must be strictly lower than 3.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// Three values are needed. A two-element array throws ArgumentException even if both
			// types match.
			if (parameters.Length != 3)
				throw new ArgumentException("parameters.Length must be equals to 3", "parameters");

			// Elements are cast left to right. The first one that fails decides the exception.
			return new Record<T0, T1, T2>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[3];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			// Each slot depends only on its own type parameter, so the order of these calls does
			// not change the result.
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
		}

	}


	/// <summary>
	/// Four-value row with positions 0 to 3.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 4; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 3 pass. Anything above 3 throws.
				if (index > 3) throw new ArgumentOutOfRangeException("index", "For a record with 4 cells, index must be strictly lower than 4.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (4).
			if (parameters.Length != 4)
				throw new ArgumentException("parameters.Length must be equals to 4", "parameters");

			// The cast order follows parameter order. Reordering the array reorders the row's
			// cells.
			return new Record<T0, T1, T2, T3>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[4];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
		}

	}


	/// <summary>
	/// Five-value row with positions 0 to 4.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <param name="p4"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3, 
			T4 p4)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
			m_P4 = p4;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 5; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 4 pass. Anything above 4 throws.
				if (index > 4) throw new ArgumentOutOfRangeException("index", "For a record with 5 cells, index must be strictly lower than 5.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (5).
			if (parameters.Length != 5)
				throw new ArgumentException("parameters.Length must be equals to 5", "parameters");

			return new Record<T0, T1, T2, T3, T4>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3],
(T4)parameters[4]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;
		/// <summary>Field of 'p4'  </summary>
		public readonly T4 m_P4;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[5];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
		}

	}


	/// <summary>
	/// Six-value row with positions 0 to 5.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <param name="p4"></param>
		/// <param name="p5"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3, 
			T4 p4, 
			T5 p5)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
			m_P4 = p4;
			m_P5 = p5;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 6; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 5 pass. Anything above 5 throws.
				if (index > 5) throw new ArgumentOutOfRangeException("index", "For a record with 6 cells, index must be strictly lower than 6.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (6).
			if (parameters.Length != 6)
				throw new ArgumentException("parameters.Length must be equals to 6", "parameters");

			return new Record<T0, T1, T2, T3, T4, T5>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3],
(T4)parameters[4],
(T5)parameters[5]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;
		/// <summary>Field of 'p4'  </summary>
		public readonly T4 m_P4;
		/// <summary>Field of 'p5'  </summary>
		public readonly T5 m_P5;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[6];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
		}

	}


	/// <summary>
	/// Seven-value row with positions 0 to 6.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <param name="p4"></param>
		/// <param name="p5"></param>
		/// <param name="p6"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3, 
			T4 p4, 
			T5 p5, 
			T6 p6)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
			m_P4 = p4;
			m_P5 = p5;
			m_P6 = p6;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 7; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 6 pass. Anything above 6 throws.
				if (index > 6) throw new ArgumentOutOfRangeException("index", "For a record with 7 cells, index must be strictly lower than 7.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (7).
			if (parameters.Length != 7)
				throw new ArgumentException("parameters.Length must be equals to 7", "parameters");

			return new Record<T0, T1, T2, T3, T4, T5, T6>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3],
(T4)parameters[4],
(T5)parameters[5],
(T6)parameters[6]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;
		/// <summary>Field of 'p4'  </summary>
		public readonly T4 m_P4;
		/// <summary>Field of 'p5'  </summary>
		public readonly T5 m_P5;
		/// <summary>Field of 'p6'  </summary>
		public readonly T6 m_P6;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[7];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
		}

	}


	/// <summary>
	/// Eight-value row with positions 0 to 7.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <param name="p4"></param>
		/// <param name="p5"></param>
		/// <param name="p6"></param>
		/// <param name="p7"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3, 
			T4 p4, 
			T5 p5, 
			T6 p6, 
			T7 p7)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
			m_P4 = p4;
			m_P5 = p5;
			m_P6 = p6;
			m_P7 = p7;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			get { return 8; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 7 pass. Anything above 7 throws.
				if (index > 7) throw new ArgumentOutOfRangeException("index", "For a record with 8 cells, index must be strictly lower than 8.");

				switch (index)
				{
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					case 7: return new RecordCellValue(m_P7, s_RecordCellType[7]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (8).
			if (parameters.Length != 8)
				throw new ArgumentException("parameters.Length must be equals to 8", "parameters");

			return new Record<T0, T1, T2, T3, T4, T5, T6, T7>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3],
(T4)parameters[4],
(T5)parameters[5],
(T6)parameters[6],
(T7)parameters[7]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;
		/// <summary>Field of 'p4'  </summary>
		public readonly T4 m_P4;
		/// <summary>Field of 'p5'  </summary>
		public readonly T5 m_P5;
		/// <summary>Field of 'p6'  </summary>
		public readonly T6 m_P6;
		/// <summary>Field of 'p7'  </summary>
		public readonly T7 m_P7;

		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[8];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
		}

	}


	/// <summary>
	/// Nine-value row, the widest shape here. It has positions 0 to 8.
	/// </summary>
	public sealed class Record<T0, T1, T2, T3, T4, T5, T6, T7, T8> : RecordBase
	{
		/// <summary>CTor</summary>
		public Record()
		{
		}

		/// <summary>
		/// initialize a new record instance with specific argument
		/// </summary>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <param name="p4"></param>
		/// <param name="p5"></param>
		/// <param name="p6"></param>
		/// <param name="p7"></param>
		/// <param name="p8"></param>
		internal Record(
			T0 p0, 
			T1 p1, 
			T2 p2, 
			T3 p3, 
			T4 p4, 
			T5 p5, 
			T6 p6, 
			T7 p7, 
			T8 p8)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
			m_P4 = p4;
			m_P5 = p5;
			m_P6 = p6;
			m_P7 = p7;
			m_P8 = p8;
		}

		/// <summary>
        /// Arity of this record
		/// </summary>
		public override int RecordArity
		{
			// Nine is the highest arity among these types. A row with more values needs a new type
			// with a matching arity, indexer, length check and cell-kind table.
			get { return 9; }
		}

		/// <summary>
		/// Indexer of the record allows to round trip the parameters
		/// </summary>
		/// <param name="index">index of the cell, start at 0</param>
		/// <returns>data of the cell</returns>
		public override RecordCellValue this[int index]
		{
			[EditorBrowsable( EditorBrowsableState.Never )]
			get
			{
				if (index < 0) throw new ArgumentOutOfRangeException("index", "index must be a zero or positive integer.");
				// Indexes 0 to 8 pass. Anything above 8 throws.
				if (index > 8) throw new ArgumentOutOfRangeException("index", "For a record with 9 cells, index must be strictly lower than 9.");

				switch (index)
				{
					// Each value is passed as typed. Wrapping it in RecordCellValue may box value
					// types.
					case 0: return new RecordCellValue(m_P0, s_RecordCellType[0]);
					case 1: return new RecordCellValue(m_P1, s_RecordCellType[1]);
					case 2: return new RecordCellValue(m_P2, s_RecordCellType[2]);
					case 3: return new RecordCellValue(m_P3, s_RecordCellType[3]);
					case 4: return new RecordCellValue(m_P4, s_RecordCellType[4]);
					case 5: return new RecordCellValue(m_P5, s_RecordCellType[5]);
					case 6: return new RecordCellValue(m_P6, s_RecordCellType[6]);
					case 7: return new RecordCellValue(m_P7, s_RecordCellType[7]);
					case 8: return new RecordCellValue(m_P8, s_RecordCellType[8]);
					default:
						Debug.Assert(true);
						break;
				}

				return new RecordCellValue();
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Internal members
		//
		//

		/// <summary>
		/// Instanciate a new 'brother' record object
		/// </summary>
		/// <param name="parameters">array of parameters. length must be equals to this.RecordArity</param>
		/// <returns>A new record instance</returns>
		internal override RecordBase CreateBrotherInstance(object[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			// The required length equals RecordArity (9).
			if (parameters.Length != 9)
				throw new ArgumentException("parameters.Length must be equals to 9", "parameters");

			// All nine casts must succeed. Any single null for a value-type parameter throws, and
			// no row is built.
			return new Record<T0, T1, T2, T3, T4, T5, T6, T7, T8>((T0)parameters[0],
(T1)parameters[1],
(T2)parameters[2],
(T3)parameters[3],
(T4)parameters[4],
(T5)parameters[5],
(T6)parameters[6],
(T7)parameters[7],
(T8)parameters[8]);
		}


		///////////////////////////////////////////////////////////////////////
		//
		// Fields
		//
		//

		/// <summary>Field of 'p0'  </summary>
		public readonly T0 m_P0;
		/// <summary>Field of 'p1'  </summary>
		public readonly T1 m_P1;
		/// <summary>Field of 'p2'  </summary>
		public readonly T2 m_P2;
		/// <summary>Field of 'p3'  </summary>
		public readonly T3 m_P3;
		/// <summary>Field of 'p4'  </summary>
		public readonly T4 m_P4;
		/// <summary>Field of 'p5'  </summary>
		public readonly T5 m_P5;
		/// <summary>Field of 'p6'  </summary>
		public readonly T6 m_P6;
		/// <summary>Field of 'p7'  </summary>
		public readonly T7 m_P7;
		/// <summary>Field of 'p8'  </summary>
		public readonly T8 m_P8;

		/// <summary>
		/// Nine slots, one for each type parameter T0 to T8.
		/// </summary>
		private static readonly RecordCellType[] s_RecordCellType = new RecordCellType[9];

		/// <summary>
		/// static Ctor
		/// </summary>
		static Record()
		{
			// Like every shape above, this runs once for each distinct combination of T0 to T8.
			s_RecordCellType[0] = RecordCellTypeHelper.GetEnumValFromType(typeof(T0));
			s_RecordCellType[1] = RecordCellTypeHelper.GetEnumValFromType(typeof(T1));
			s_RecordCellType[2] = RecordCellTypeHelper.GetEnumValFromType(typeof(T2));
			s_RecordCellType[3] = RecordCellTypeHelper.GetEnumValFromType(typeof(T3));
			s_RecordCellType[4] = RecordCellTypeHelper.GetEnumValFromType(typeof(T4));
			s_RecordCellType[5] = RecordCellTypeHelper.GetEnumValFromType(typeof(T5));
			s_RecordCellType[6] = RecordCellTypeHelper.GetEnumValFromType(typeof(T6));
			s_RecordCellType[7] = RecordCellTypeHelper.GetEnumValFromType(typeof(T7));
			s_RecordCellType[8] = RecordCellTypeHelper.GetEnumValFromType(typeof(T8));
		}

	}


}
