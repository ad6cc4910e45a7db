/*
 * Abstract connector tied to a ConstructionFace. It can drop that face while queuing an action
 * that puts it back, or take the face over from another FaceConnector.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public abstract class FaceConnector : AbstractConnector
    {
        private ConstructionFace face;

        protected FaceConnector(ConstructionFace face)
        {
            this.face = face;
        }

        public ConstructionFace Face
        {
            get { return face; }
        }

        protected internal override void DetachSupport(List<Action> restore)
        {
            base.DetachSupport(restore);
            // The face is saved before it is cleared, so the queued action restores that same
            // instance.
            ConstructionFace saved = face;
            face = null;
            restore.Add(() => face = saved);
        }

        protected internal override void CopySupportFrom(AbstractConnector original)
        {
            base.CopySupportFrom(original);
            // An original that is not a FaceConnector leaves this connector with a null face.
            face = (original as FaceConnector)?.face;
        }
    }
}
