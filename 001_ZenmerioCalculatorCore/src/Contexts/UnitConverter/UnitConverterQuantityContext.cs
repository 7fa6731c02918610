/*
 * Remembers the unit name selected on each side of a conversion and finds those units' positions
 * within a given Quantity. Both names start empty, so a lookup before any selection searches for
 * an empty name.
 */
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.UnitConverter {    
  public class UnitConverterQuantityContext {
    public UnitConverterQuantityContext() {
      this.LeftSelectedUnitName = "";
      this.RightSelectedUnitName = "";
    }
    public string LeftSelectedUnitName { get; set; }
    public string RightSelectedUnitName { get; set; }
    public int IndexOfLeftSelectedUnit(Quantity quantity) { return quantity.IndexOfUnitWithName(LeftSelectedUnitName); }
    public int IndexOfRightSelectedUnit(Quantity quantity) { return quantity.IndexOfUnitWithName(RightSelectedUnitName); }
    /// <summary>
    /// Joins with single spaces, e.g. quantity "Length", left "m" and right "ft" give "Length m
    /// ft".
    /// </summary>
    public string Description(Quantity quantity) { return quantity.Name + " " + LeftSelectedUnitName + " " + RightSelectedUnitName; }
  }
}
