/*
 * Filters change notifications for a pickable 3D view and wraps each update in an operations batch
 * on the view's data-model acceptor. Document changes always invalidate the view and draft element
 * changes never do. Every other object is left to the base updater.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Wrapper3D;

namespace App.RoomEditor
{
	public class DocumentViewUpdator : ViewUpdator
	{
		private bool batchStarted;

		protected PickableView Merger
		{
			get
			{
				return (PickableView)base.Subject;
			}
		}

		public DocumentViewUpdator(PickableView view)
			: base(view)
		{
		}

		protected override bool InternalInvalidate(object sender, object obj, ChangeAspect aspect)
		{
			if (obj is Priteza.Datamodel.Document.Document)
			{
				return true;
			}
			if (obj is DraftElement)
			{
				return false;
			}
			return base.InternalInvalidate(sender, obj, aspect);
		}

		protected override void BeginUpdateBatch(bool significantChange)
		{
			// Remembers whether the acceptor actually opened a batch, so EndUpdateBatch only
			// closes a batch that was started.
			this.batchStarted = ((DataModelWrapper)this.Merger.Wrapper).Acceptor.BeginOperationsBatch(new bool?(significantChange));
		}

		protected override void EndUpdateBatch()
		{
			if (this.batchStarted)
			{
				((DataModelWrapper)this.Merger.Wrapper).Acceptor.EndOperationsBatch();
			}
		}
	}
}
