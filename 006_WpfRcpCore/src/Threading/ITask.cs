namespace WpfRcp.Core.Threading
{
    /// <summary>
    /// A task can be run.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Runs this instance.
        /// </summary>
        /// <returns></returns>
        object Run();
    }
}
