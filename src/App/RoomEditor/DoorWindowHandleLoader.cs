/*
 * Loads door and window handle 3D models from VRML files under the configured handles folder and
 * post-processes each import before returning it. Door handles go through a small cache keyed by
 * relative path; window handles are read from disk on every call.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D.Objects3d;
using Vrml.Formats;

namespace App.RoomEditor
{
    public class DoorWindowHandleLoader : Priteza.Datamodel.Architect.Apertures.Util.I3DObjectsLoader
    {
        private readonly Dictionary<string, Object3D> m_HashLoaded = new Dictionary<string, Object3D>();

        public Object3D LoadDoorHandle(string relativePath)
        {
            if (m_HashLoaded.ContainsKey(relativePath))
                return m_HashLoaded[relativePath];

            Object3D obj = Vrml97Format.Import(Priteza.Framework.Get.PritezaSettings.HandlesPath + "\\" + relativePath);
            Vrml97Format.PostProcess(obj);

            // The cache holds at most four entries and is emptied instead of evicting one: with
            // four paths cached, a fifth path finds Count 4 > 3, clears all, and leaves only
            // itself.
            if (m_HashLoaded.Count > 3)
                m_HashLoaded.Clear();
            m_HashLoaded.Add(relativePath, obj);
            return obj;
        }

        public Object3D LoadWindowHandle(string relativePath)
        {
            Object3D obj = Vrml97Format.Import(Priteza.Framework.Get.PritezaSettings.HandlesPath + "\\" + relativePath);
            Vrml97Format.PostProcess(obj);
            return obj;
        }

    }
}
