namespace WpfRcp.Core.Controllers
{
    /// <summary>
    /// What a file or folder dialog returned; the names are null when it was cancelled.
    /// </summary>
    public class DialogResult
    {
        public DialogResult(bool ok, string fileName, string[] fileNames)
        {
            Ok = ok;
            FileName = fileName;
            FileNames = fileNames;
        }

        public bool Ok { get; private set; }

        public string FileName { get; private set; }

        public string[] FileNames { get; private set; }
    }
}
