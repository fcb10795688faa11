/*
 * Presenter for one opened file's text. The constructor links it to its view by setting View.Model
 * to itself, and Text is a plain property.
 */
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views.Presenters
{
    public class FileContentPresentationModel : PresenterBase<IFileContentView>
    {
        public FileContentPresentationModel(IFileContentView fileContentView)
        {
            View = fileContentView;
            View.Model = this;
        }

        public string Text { get; set; }
    }
}
