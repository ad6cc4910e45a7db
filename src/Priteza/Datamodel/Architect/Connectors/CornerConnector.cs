/*
 * A side-face connector that also holds a second face. Its detach and copy steps extend the base
 * ones so the second face is cleared, restored or copied along with the parent.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class CornerConnector : SideFaceConnector
    {
        private ConstructionFace secondFace;

        public CornerConnector(ConstructionFace face, ConstructionFace secondFace) : base(face)
        {
            this.secondFace = secondFace;
        }

        protected internal override void DetachSupport(List<Action> restore)
        {
            base.DetachSupport(restore);
            ConstructionFace saved = secondFace;
            secondFace = null;
            restore.Add(() => secondFace = saved);
        }

        protected internal override void CopySupportFrom(AbstractConnector original)
        {
            base.CopySupportFrom(original);
            // An original that is not a CornerConnector leaves the second face null.
            secondFace = (original as CornerConnector)?.secondFace;
        }
    }
}
