namespace Zenmerio.DataLayer
{
    /// <summary>
    /// Information for tree description.
    /// </summary>
    public interface ITreeDescription
    {
        /// <summary>
        /// Create a short string with the given prefix, description of path to root.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>A short string containing the description of the element.</returns>
        string ToShortString(string prefix);

        /// <summary>
        /// Create a short string description of the path to root.
        /// </summary>
        /// <returns>A short string containing the description of the element.</returns>
        string ToShortString();

        /// <summary>
        /// Create a string with the given prefix describing this element and its Parent.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>A string containing the description of the element and its Parent.</returns>
        string ToStringTree(string prefix);

        /// <summary>
        /// Create a string with the given prefix describing this element and its direct children.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>A string containing the description of the element and its direct children.</returns>
        string DescendantStringTree(string prefix);
    }
}
