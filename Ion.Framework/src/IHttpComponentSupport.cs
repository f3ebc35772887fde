namespace Ion.Framework
{
    /// <summary>
    /// Lets callers check a named web component before relying on it.
    /// </summary>
    public interface IHttpComponentSupport
    {
        /// <summary>
        /// Gets if the given web component is supported.
        /// </summary>
        /// <param name="componentName">Component name.</param>
        bool IsHttpComponentSupported(string componentName);
    }
}
