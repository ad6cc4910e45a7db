/*
 * Applies a box texture mapping, fixed at construction, to each IndexedFaceSet with texture
 * coordinates found in an Object3D's material objects. Before changing a face set, it stores in
 * m_previous a collection made from that set's current coordinates. Every Invoke clears that
 * record first, so it holds only the latest call's originals.
 */
using System.Collections.Generic;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
    public class ApplyMappingCommand
    {
        private readonly Object3D m_object;
        private readonly TextureMappingInfo m_mapping;
        private readonly Dictionary<IndexedFaceSet, Point2DFCollection> m_previous = new Dictionary<IndexedFaceSet, Point2DFCollection>();

        public ApplyMappingCommand(Object3D object3D, double length, double width, double height, double rotationX, double rotationY, double rotationZ, double translationX, double translationY, double translationZ)
        {
            m_object = object3D;
            m_mapping = new TextureMappingInfo(length, width, height, rotationX, rotationY, rotationZ, translationX, translationY, translationZ);
        }

        public void Invoke(bool updateViews)
        {
            m_previous.Clear();
            m_object.ForeachMaterialObject<object>((materialObject, unused) =>
            {
                var faces = materialObject.Geometry as IndexedFaceSet;
                // Skips geometry without texture coordinates and face sets already handled, so a
                // set shared by several material objects is mapped once.
                if (faces?.TextureCoords == null || m_previous.ContainsKey(faces))
                    return;
                m_previous.Add(faces, new Point2DFCollection(faces.TextureCoords));
                TextureCoordinateBuilder.ApplyBoxMapping(faces, m_mapping.Length, m_mapping.Width, m_mapping.Height, m_mapping.RotationX, m_mapping.RotationY, m_mapping.RotationZ, m_mapping.TranslationX, m_mapping.TranslationY, m_mapping.TranslationZ);
            }, null);
            // Passing false leaves invalidation and the view update to the caller.
            if (updateViews)
                Update();
        }

        private void Update()
        {
            ChangeManager.Invalidate(m_object, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
