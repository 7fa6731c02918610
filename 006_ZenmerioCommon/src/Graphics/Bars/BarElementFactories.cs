/*
 * Holds one shared bar element factory, the one that creates nothing.
 */
namespace Zenmerio.Common.Graphics.Bars {
    public static class BarElementFactories {
        public static BarElementFactory None { get; } = new Factories.BarElementFactoryNone();
    }
}
