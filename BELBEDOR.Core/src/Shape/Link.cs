/*
 * Pairs a target object with the LinkLocator that addresses it; instances come only from the two
 * To factories, because the constructor is private.
 */
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Shape
{
    public class Link<T>
    {
        public LinkLocator LinkLocator { get; }

        public T Target { get; }

        private Link(T target, LinkLocator locator)
        {
            Target = Preconditions.CheckNotNull(target, "Argument can't be null");
            LinkLocator = Preconditions.CheckNotNull(locator, "Argument can't be null");
        }

        public static Link<T> To(T target, LinkLocator locator)
        {
            return new Link<T>(target, locator);
        }

        /// <summary>
        /// Uses a locator built from a fresh builder with no values set.
        /// </summary>
        public static Link<T> To(T target)
        {
            return new Link<T>(target, LinkLocator.Builder().Build());
        }
    }
}
