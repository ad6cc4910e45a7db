using System;
using System.IO;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Holds the main document and its project folder, tells whether it is untitled, activates its viewpoints
    /// and announces the opening and closing of documents and updates of the viewpoint list.
    /// </summary>
    public class DocumentManager
    {
        public delegate void MainDocumentHandler();

        private global::Priteza.Datamodel.Document.Document m_mainDocument;
        private string m_currentProjectFolder;

        public event MainDocumentHandler OnCloseMainDocument;

        public event MainDocumentHandler OnOpenMainDocument;

        /// <summary>Raised by <see cref="PerformUpdateViewPointsEvent"/> when the document's viewpoints changed.</summary>
        public event EventHandler UpdateViewPoints;

        public ViewpointManager ViewpointManager { get; } = new ViewpointManager();

        /// <summary>Renders 3D pictures of the document for its thumbnails (set by the 3D view module).</summary>
        public Thumbnails.IThumbnailMaker3D ThumbnailMaker3D { get; set; }

        /// <summary>Renders the parallel-projection pictures of the plans (set by the 3D view module).</summary>
        public Thumbnails.IParallelProjectionThumbnailMaker3D ParallelProjectionThumbnailMaker3D { get; set; }

        /// <summary>The open document; setting it closes the previous one.</summary>
        public global::Priteza.Datamodel.Document.Document MainDocument
        {
            get { return m_mainDocument; }
            set
            {
                if (ReferenceEquals(m_mainDocument, value))
                    return;
                if (m_mainDocument != null)
                    OnCloseMainDocument?.Invoke();
                m_mainDocument = value;
                m_currentProjectFolder = null;
                // The project's own basket is the one the basket items of the menus add to.
                global::Priteza.Datamodel.Document.Basket.SelectionBasketManager.Instance.ActiveBasket = value?.ProjectSelectionBasketItems;
                if (value != null)
                    OnOpenMainDocument?.Invoke();
            }
        }

        /// <summary>
        /// The folder of the current project: the folder of the document's file, or a folder under the temp
        /// path while the document is untitled.
        /// </summary>
        public string CurrentProjectFolder
        {
            get
            {
                if (m_currentProjectFolder != null)
                    return m_currentProjectFolder;
                if (m_mainDocument == null)
                    return null;
                return IsDocumentUntitled()
                    ? Path.Combine(Get.PritezaSettings.TempPath, "UntitledProject")
                    : Path.GetDirectoryName(Path.GetFullPath(m_mainDocument.FileName));
            }
            set { m_currentProjectFolder = value; }
        }

        public bool IsDocumentUntitled()
        {
            return m_mainDocument == null || string.IsNullOrEmpty(m_mainDocument.FileName);
        }

        public void CloseMainDocument()
        {
            MainDocument = null;
        }

        public void PerformUpdateViewPointsEvent()
        {
            UpdateViewPoints?.Invoke(this, EventArgs.Empty);
        }
    }
}
