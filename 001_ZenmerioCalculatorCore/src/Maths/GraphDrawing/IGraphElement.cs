namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// A graph that touch handlers move and zoom (through IGetGraphSettings and IGetGraphInfo) and
    /// whose labels sit in a label holder.
    /// </summary>
    public interface IGraphElement
    {
        GraphLabelHolderElement GraphLabelHolder { get; }
    }
}
