using System.Collections.Generic;
using WpfRcp.Core.Common.Workbench;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides access to and management of workbench items (i.e. <see cref="ViewItem"/> or
    /// <see cref="DocumentItem"/>. Workbench items are divided into view items and document
    /// items.View items are usually tool windows which appear on the left, right, top or bottom,
    /// where-as documents/files/etc are placed in the middle.
    /// </summary>
    public interface IWorkbenchService
    {
        /// <summary>
        /// Gets all workbench items.
        /// </summary>
        IList<WorkbenchItem> WorkbenchItems { get; }

        /// <summary>
        /// Gets the active document.
        /// </summary>
        /// <value>The active document.</value>
        DocumentItem ActiveDocument { get; }

        /// <summary>
        /// Adds the specified document.
        /// </summary>
        /// <param name="workbenchItem">Document to be added.</param>
        void Add(DocumentItem workbenchItem);

        /// <summary>
        /// Adds the specified view item.
        /// </summary>
        /// <param name="viewItem">Tool view.</param>
        void Add(ViewItem viewItem);

        /// <summary>
        /// Adds the specified view item.
        /// </summary>
        /// <param name="viewItem">Tool view.</param>
        /// <param name="style">DockStyle.</param>
        void Add(ViewItem viewItem, DockStyle style);

        /// <summary>
        /// Adds the group.
        /// </summary>
        /// <param name="style">DockStyle.</param>
        /// <param name="viewItem">ViewItem</param>
        void AddGroup(DockStyle style, ViewItem viewItem, params ViewItem[] viewItems);

        /// <summary>
        /// Removes the specified document.
        /// </summary>
        /// <param name="workbenchItem">The workbench.</param>
        void Remove(DocumentItem workbenchItem);

        /// <summary>
        /// Removes the specified view item.
        /// </summary>
        /// <param name="viewItem">Side panel view.</param>
        void Remove(ViewItem viewItem);

        /// <summary>
        /// Removes all documents.
        /// </summary>
        void RemoveDocuments();
    }
}
