using System.IO;

namespace WpfRcp.Modules.Panels.Views.Controllers
{
    /// <summary>
    /// This class allows to read and write files. 
    /// </summary>
    public class ContentProcessor
    {
        /// <summary>
        /// This method provides a text input stream for the specified file path.
        /// </summary>
        /// <param name="path">The file path</param>
        /// <returns>A text input stream.</returns>
        public TextReader GetInput(string path)
        {
            // FileMode.Open throws if the file is missing; the caller owns the reader and must
            // close it. Read-only and shared, so a read-only file or one another program holds
            // open can be shown.
            FileStream fileStream = System.IO.File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(fileStream);
        }

        /// <summary>
        /// This method provides a text output stream for the specified file path.
        /// </summary>
        /// <param name="savePath">The saving path</param>
        /// <param name="fileName">The file name</param>
        /// <returns>A text output stream.</returns>
        public TextWriter GetOutput(string savePath, string fileName)
        {
            // The file is only created when no file exists at the path; otherwise null is returned
            // and nothing is overwritten.
            var path = Path.Combine(savePath, fileName);
            var file = new FileInfo(path);
            if (file.Exists)
            {
                return null;
            }
            // The caller owns the returned writer and must close it, or text may never be flushed.
            Stream stream = System.IO.File.Open(path, FileMode.Create);
            return new StreamWriter(stream);
        }
    }
}
