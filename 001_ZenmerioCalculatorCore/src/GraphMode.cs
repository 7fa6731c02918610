namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Screen distances of the graph's drawing and touch handling, in centimetres.
    /// </summary>
    public static class GraphMode
    {
        /// <summary>
        /// Length of one dash of the dashed lines, such as an open inequality boundary.
        /// </summary>
        public const float BoundaryLineAndDashInCM = 0.15f;

        /// <summary>
        /// Drag distance that moves a definite integral's bound by one rectangle, unless a tenth
        /// of the graph width is smaller.
        /// </summary>
        public const float DefiniteIntegrationMagicDistance = 0.5f;
    }
}
