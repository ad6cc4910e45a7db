/*
 * Holds the single main document of the application and announces when it is closed or opened,
 * keeping the active selection basket and the project folder in step with it. CurrentProjectFolder
 * is worked out from the document unless it was set explicitly, and the viewpoint update event is
 * raised on request.
 */
using System;
using System.IO;

namespace Priteza.Framework.Document
{
    public class DocumentManager
    {
        public delegate void MainDocumentHandler();

        private global::Priteza.Datamodel.Document.Document m_mainDocument;
        private string m_currentProjectFolder;

        public event MainDocumentHandler OnCloseMainDocument;

        public event MainDocumentHandler OnOpenMainDocument;

        public event EventHandler UpdateViewPoints;

        public ViewpointManager ViewpointManager { get; } = new ViewpointManager();

        public Thumbnails.IThumbnailMaker3D ThumbnailMaker3D { get; set; }

        public Thumbnails.IParallelProjectionThumbnailMaker3D ParallelProjectionThumbnailMaker3D { get; set; }

        public global::Priteza.Datamodel.Document.Document MainDocument
        {
            get { return m_mainDocument; }
            set
            {
                // Setting the same document again raises no events; otherwise the old document
                // gets its close event before the switch and the new one its open event after, and
                // null means close only.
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

        public string CurrentProjectFolder
        {
            get
            {
                // An explicit folder wins until the next document change clears it; an untitled
                // document uses the temp folder's UntitledProject, and a saved one uses the folder
                // holding its file, resolved to a full path.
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

        public void PerformUpdateViewPointsEvent()
        {
            // Raises the event with this manager as the sender.
            UpdateViewPoints?.Invoke(this, EventArgs.Empty);
        }
    }
}
