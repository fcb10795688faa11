// Stand-in for the Composite Application Library's logging contract, written from this
// project's callers.
namespace Microsoft.Practices.Composite.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }
}
