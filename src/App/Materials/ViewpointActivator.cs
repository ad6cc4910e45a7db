/*
 * Holds a private helper that activates a given viewpoint in the current room and then fires a
 * document update.
 */
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Lights;
using Priteza.Datamodel.Architect.Camera;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Document;

namespace App.Materials
{
    public static class ViewpointActivator
    {
        /// <summary>
        /// The cast to the Datamodel activator throws if the management object is of another type.
        /// </summary>
        private static void SetOptimalViewpoint(Viewpoint viewpoint)
        {
            ((Priteza.Datamodel.Viewpoints.ViewpointActivator)Get.Management.ViewpointActivator).ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
            Priteza.Datamodel.Document.Updator.FireUpdate();
        }
    }
}
