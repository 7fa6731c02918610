/*
 * Defines three gridline geometries: spider web, rectangular, or automatic.
 */
namespace Zenmerio.Calculator.Core
{
    public enum GridlinesGeometry { SpiderWeb, Rectangular, Automatic }
}
