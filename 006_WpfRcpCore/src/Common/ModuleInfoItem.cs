namespace WpfRcp.Core.Common
{
    /// <summary>
    /// What the modules window shows of one module.
    /// </summary>
    public class ModuleInfoItem
    {
        public string Name { get; set; }

        public string HeaderInfo { get; set; }

        public string Authors { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public string CopyrightNotice { get; set; }

        public string Rights { get; set; }
    }
}
