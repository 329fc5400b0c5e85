/*
 * Checks how records report their cell count, each cell's value and each cell's type through the
 * RecordBase indexer. Out-of-range indexes throw. The highest arity cannot be written as a
 * literal, so that record is built by closing the generic definition from RecordTypes and passing
 * values to CreateBrotherInstance on a prototype.
 */
using System;
using System.Linq;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using Xunit;

namespace ObveVio.API.Tests
{
    public class RecordTests
    {
        [Fact]
        public void LowArityRecordReadsBackItsCells()
        {
            RecordBase record = new Record<int, string>(42, "x");
            Assert.Equal(2, record.RecordArity);
            Assert.Equal(42, record[0].m_UntypedValue);
            Assert.Equal(RecordCellType.Int, record[0].m_RecordCellType);
            Assert.Equal(RecordCellType.String, record[1].m_RecordCellType);
            // Valid indexes are 0 to arity minus 1, so 2 is one past the end here.
            Assert.Throws<ArgumentOutOfRangeException>(() => record[2]);
            Assert.Throws<ArgumentOutOfRangeException>(() => record[-1]);
        }

        [Fact]
        public void HighestArityRecordIsBuiltThroughRecordTypes()
        {
            // MAX_ARITY cell types: one IType followed by MAX_ARITY - 1 nullable uints.
            // RecordTypes is indexed by arity minus one.
            Type[] cellTypes = Enumerable.Repeat(typeof(uint?), RecordBase.MAX_ARITY - 1).Prepend(typeof(IType)).ToArray();
            Type closed = RecordBase.RecordTypes[RecordBase.MAX_ARITY - 1].MakeGenericType(cellTypes);
            var prototype = (RecordBase)Activator.CreateInstance(closed);
            // Cell 0 is the null Type cell, and cell i holds (uint?)i, so cell 15 holds 15u.
            object[] values = Enumerable.Range(0, RecordBase.MAX_ARITY).Select(i => i == 0 ? null : (object)(uint?)(uint)i).ToArray();
            RecordBase record = prototype.CreateBrotherInstance(values);

            Assert.Equal(RecordBase.MAX_ARITY, record.RecordArity);
            Assert.Equal(RecordCellType.Type, record[0].m_RecordCellType);
            Assert.Equal(15u, record[15].m_UntypedValue);
            Assert.Equal(RecordCellType.NullableUInt, record[15].m_RecordCellType);
            Assert.Throws<ArgumentOutOfRangeException>(() => record[RecordBase.MAX_ARITY]);
            // Three values for a record of MAX_ARITY cells is the wrong count, so the call is
            // refused.
            Assert.Throws<ArgumentException>(() => prototype.CreateBrotherInstance(new object[3]));
        }
    }
}
