namespace Zenmerio.Common
{
    //Like DebugString, MathML, or Html: turn object into a string
    public interface ISerialize
    {
        /// <summary>
        /// Returns the object's string form.
        /// </summary>
        string Serialize();
    }
}
