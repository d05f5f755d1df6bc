namespace BELBEDOR.Core.Locator
{
    /// <summary>
    ///     Representation of Platform Locator. A Locator can be thought as a Map or Hash.
    /// </summary>
    public class PlatformLocator
    {
        /// <summary>
        /// Because of its "__x_platform_" prefix, this key is removed by LocatorCleaner.
        /// </summary>
        public const string  CorrelationId = "__x_platform_targetCorrelationId";

    }
}
