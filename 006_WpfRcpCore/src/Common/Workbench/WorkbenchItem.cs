namespace WpfRcp.Core.Common.Workbench
{
    /// <summary>
    /// A named visual that the workbench shows in one of the shell's regions.
    /// </summary>
    public abstract class WorkbenchItem
    {
        public string Name { get; set; }

        public object Visual { get; set; }
    }

    /// <summary>
    /// A tool view, docked beside the documents.
    /// </summary>
    public class ViewItem : WorkbenchItem
    {
    }

    /// <summary>
    /// A document, shown in the middle.
    /// </summary>
    public class DocumentItem : WorkbenchItem
    {
        public DocumentItem(string name, object visual)
        {
            Name = name;
            Visual = visual;
        }
    }
}
