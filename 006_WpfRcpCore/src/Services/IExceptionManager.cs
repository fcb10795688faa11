namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Manages handling of application execution
    /// </summary>
    /// <remarks>
    ///     Default handling routine uses <see cref="ILoggerService"/>,
    ///     <see cref="IMessageBoxService"/> and Exit of the <see cref="IApplication"/>.
    /// </remarks>
    public interface IExceptionManager
    {
        /// <summary>
        /// Tells whether unknown exception should be logged also by logger service
        /// </summary>
        /// <param name="exceptionToHandle"></param>
        /// <param name="policyName"></param>
        /// <returns></returns>
        bool HandleException(System.Exception exceptionToHandle, string policyName);
    }
}
