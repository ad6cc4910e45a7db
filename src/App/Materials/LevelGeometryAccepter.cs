/*
 * Collects the geometry of a level as a flat list of Dxf3DObjects. The Process methods pass a
 * level, group object, element or murals to a private LevelWrapper that has this object registered
 * as its acceptor. Each AddObjectGroup call skips invisible associations, moves every row's points
 * into world coordinates and appends one Dxf3DObjects per row to CollectedObjects. The remaining
 * overrides only meet the base contract: they report false or do nothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.MaterialApplied;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom3D.Faces;
using Priteza.Wrapper3D;
using PritezaMath;
using SysPoint3DF = Priteza.Geom3D.Point3DF;
using SysDxf3DObjects = Priteza.Geom3D.Dxf3DObjects;
using SysMatrix4D = Priteza.Geom3D.Matrix4D;
using SysITransform3D = Priteza.Geom3D.ITransform3D;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;

namespace App.Materials
{
    /// <summary>
    /// Collects the geometry of a level as exportable dxf-objects. 
    /// </summary>
    internal sealed class LevelGeometryAccepter : AbstractWrapperObjectAccepter
    {
        private readonly LevelWrapper _wrapper;
        /// <summary>
        /// Starts empty and is never cleared here, so repeated Process calls keep appending to the
        /// same list.
        /// </summary>
        private List<SysDxf3DObjects> _dxf3DObjects = new List<SysDxf3DObjects>();
        public LevelGeometryAccepter()
        {
            var wrapper = new LevelWrapper();
            // The acceptor is set before the wrapper is stored, so every later Process call
            // reports through this instance.
            wrapper.Acceptor = this;
            _wrapper = wrapper;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            if (association.Visible == false)
                return;

            foreach (WrapperObject row in geometry)
                AddRow(row, geometry.Transform, association.GetType().ToString());
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, SysITransform3D initialTransform)
        {
            if (association.Visible == false)
                return;

            // The group's own transform is combined with initialTransform into one matrix; matrix
            // products are order-sensitive, so swapping the operands changes the placement.
            SysMatrix4D result = geometry.Transform.BuildMatrix();
            result *= initialTransform.BuildMatrix();

            foreach (WrapperObject row in geometry)
                AddRow(row, result, association.GetType().ToString());
        }

        /// <summary>
        /// Exportable dxf-objects. 
        /// </summary>
        public List<SysDxf3DObjects> CollectedObjects
        {
            get { return _dxf3DObjects; }
            // AddRow appends through this property, so assigning a new list redirects where later
            // rows go.
            set { _dxf3DObjects = value; }
        }

        private void AddRow(WrapperObject row, SysITransform3D transform3D, string typeName)
        {
            // Rows that are null, empty or have no points add nothing, so no object is created
            // without vertices.
            if (row == null || row.IsEmpty || row.Points.Length == 0)
                return;

            // TransformCoordinate works on the PritezaMath Float4x4 form, so the matrix is
            // converted into that right-up-forward layout first.
            Float4x4 matrix = transform3D.BuildMatrix().ToPritezaMathFloat4x4RightUpForward();
            int doubleSideMultiplier = 1;
            // For double-sided rows, only the first half of the points and indices is exported;
            // e.g. 8 points and 12 indices yield 4 points and 6 indices, with integer division
            // dropping any odd remainder.
            if (row.IsGeometryDoubleSided)
                doubleSideMultiplier = 2;

            SysPoint3DF[] points = new SysPoint3DF[row.Points.Length / doubleSideMultiplier];
            for (int i = 0; i < points.Length; i++)
            {
                Float3 point = row.Points[i];
                Float3 newPoint = point.TransformCoordinate(matrix);
                points[i] = new SysPoint3DF(newPoint.X, newPoint.Y, newPoint.Z);
            }

            // IndexesCount, not the length of Indexes, bounds the copy.
            int[] intIndexes = new int[row.IndexesCount / doubleSideMultiplier];
            for (int i = 0; i < intIndexes.Length; i++)
                intIndexes[i] = row.Indexes[i];

            // The label is the association's full runtime type name, shared by every row of that
            // group.
            CollectedObjects.Add(new SysDxf3DObjects(typeName, points, intIndexes));
        }

        public void DisableTessellation()
        {
            // Takes effect only for processing that happens after this call.
            _wrapper.SurfaceProcessor.UseTessellation = false;
        }

        public void Reset()
        {

        }

        public void ProcessCurrentLevel()
        {
            // Takes the level from the framework's current-level accessor rather than a parameter.
            _wrapper.ProcessLevel(Priteza.Framework.Get.CurLevel);
        }

        public void ProcessGroupObject(GroupObject groupObject)
        {
            _wrapper.ProcessGroupObject(groupObject);
        }

        public void ProcessElement(AbstractChild element)
        {
            _wrapper.ProcessElement(element);
        }

        public void ProcessMurals(MuralCollection murals)
        {
            foreach (Mural mural in murals)
                _wrapper.ProcessMural(mural);
        }

        #region Unused  methods
        /// <summary>
        /// Lookups below always answer false and the remove, light, camera, sun and sky calls
        /// change nothing, so this accepter keeps no per-object state beyond CollectedObjects.
        /// </summary>
        public override bool Contains(AbstractChild key)
        {
            return false;
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            return false;
        }

        public override void RemoveAll()
        {
        }

        public override void RemoveAllLights()
        {
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            return false;
        }

        public override void SetCamera(Priteza.Geom3D.Camera camera)
        {
        }

        public override void SetSun(Priteza.Datamodel.Architect.Lights.Sun sun)
        {
        }

        public override void SetSky(Priteza.Datamodel.Architect.Lights.Sky sky)
        {
        }

        public override void TransformObjectGroupByKey(AbstractChild key, SysITransform3D initialTransform)
        {
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }
        #endregion
    }
}
