/*
 * Shows the standard open-file, save-file and folder dialogs and packs each outcome into a
 * DialogResult holding a success flag, a single path and a path list. Both file dialogs share
 * PreprocessFilters, which turns parallel name and pattern arrays into the Filter string the
 * dialogs expect. A cancelled or closed dialog yields (false, null, null) in every method.
 */
using System.Text;
using Microsoft.Win32;
using WpfRcp.Core.Controllers;

namespace WpfRcp.Controllers
{
    internal class DialogController : IDialogController
    {
        #region IDialogController Members

        public DialogResult OpenFileDialog(string title, string [] filterNames, string [] filters, bool allowMultiSelect)
        {
            var filesPart = PreprocessFilters(filterNames, filters);

            var dialog = new OpenFileDialog
                             {
                                 Title = title,
                                 Filter = filesPart,
                                 Multiselect = allowMultiSelect
                             };

            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as cancellation; FileNames carries every chosen path when multiselect is on.
            var result = dialog.ShowDialog();
            if (result == true)
                return new DialogResult(true, dialog.FileName, dialog.FileNames);
            return new DialogResult(false, null, null);
        }

        public DialogResult SaveFileDialog(string title, string [] filterNames, string [] filters)
        {
            // Forwards with no default extension set on the dialog.
            return SaveFileDialog(title, filterNames, filters, null);
        }

        public DialogResult SaveFileDialog(string title, string [] filterNames, string [] filters, string defaultExtension)
        {
            var filesPart = PreprocessFilters(filterNames, filters);

            var dialog = new SaveFileDialog
            {
                Title = title,
                Filter = filesPart,
                DefaultExt = defaultExtension
            };

            var result = dialog.ShowDialog();
            if (result == true)
                return new DialogResult(true, dialog.FileName, null);
            return new DialogResult(false, null, null);
        }

        public DialogResult OpenDirectoryDialog(string title)
        {
            // Folder selection uses the Windows Forms dialog, whose result is the Forms
            // DialogResult enum rather than a nullable bool, so only OK counts as success.
            var dialogResult = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = true,
                Description = title
            };

            System.Windows.Forms.DialogResult result = dialogResult.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
                return new DialogResult(true, dialogResult.SelectedPath, null);

            return new DialogResult(false, null, null);
        }

        #endregion

        /// <summary>
        /// Builds "name (pattern)|pattern" per entry, joined by "|" with none trailing; e.g. names
        /// {Text, All} and patterns {*.txt, *.*} give "Text (*.txt)|*.txt|All (*.*)|*.*". filters
        /// needs at least as many entries as filterNames, and empty arrays give an empty string.
        /// </summary>
        private static string PreprocessFilters(string [] filterNames, string [] filters)
        {
            var filesPart = new StringBuilder();

            for (var index = 0; index < filterNames.Length; index++)
            {
                filesPart.Append(filterNames[index]);
                filesPart.Append(" (");
                filesPart.Append(filters[index]);
                filesPart.Append(")|");
                filesPart.Append(filters[index]);

                if (index < filterNames.Length - 1)
                    filesPart.Append("|");
            }

            return filesPart.ToString();
        }
    }
}
