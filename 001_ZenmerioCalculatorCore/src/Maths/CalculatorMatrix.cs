/*
 * Stores a matrix as a list of rows, and each row is a list of entries that the subclass builds
 * through NewEntry. The matrix can rebuild itself from one constant value. Passing
 * ConstantExpression.One gives an identity matrix, and any other value fills every cell with that
 * value.
 */
using System.Collections.Generic;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths
{
  abstract class CalculatorMatrix<TEntry>
    :
      Zenmerio.Common.IClear,
      Zenmerio.Common.IIsEmpty
    where TEntry : Zenmerio.Common.IClear
  {
    public abstract TEntry NewEntry(ConstantExpression value);
    public List<List<TEntry>> Entries { get; private set; } //`iRow` is index of list in list.  `iColumn` is the index of entry in that list
    public virtual void Clear() { Entries.Clear(); }
    public bool IsEmpty { get { return Entries.IsEmptyEnumerable(); } }
    protected CalculatorMatrix() { Entries = new List<List<TEntry>>(); }
    protected static ConstantExpression IdentityMatrixEntry(ConstantExpression matrixValue, int iRow, int iColumn)
    {
      bool isOnDiagonal = iRow == iColumn;
      // Diagonal cells keep the value. Off the diagonal, a value equal to One becomes Zero and any
      // other value is kept, so 2 at a 2 by 2 size gives four cells of 2.
      return isOnDiagonal ? matrixValue : matrixValue == ConstantExpression.One ? ConstantExpression.Zero : matrixValue; //off-diagonal entries become 0 if the value is 1
    }
    public void SetToConstant(ConstantExpression value, float width, float height)
    {
      Clear();
      var Entries = this.Entries;
      // Width and height are floats compared with int counters, so a fractional size rounds up: a
      // height of 2.5 gives rows 0, 1 and 2.
      for(int iRow = 0; iRow < height; iRow++)
      {
        var newRow = new List<TEntry>();
        Entries.Add(newRow);
        for(int iColumn = 0; iColumn < width; iColumn++)
        {
          var NewEntryString = IdentityMatrixEntry(value, iRow, iColumn);
          var NewEntryValue = NewEntry(NewEntryString);
          newRow.Add(NewEntryValue);
        }
      }
    }
    public CalculatorMatrix(ConstantExpression value, float width, float height)
      : this()
    {
      this.SetToConstant(value, width, height);
    }
    public TEntry AtUnchecked(int iRow, int iColumn) { return Entries[iRow][iColumn]; }
  }
}
