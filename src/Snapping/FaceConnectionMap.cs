/*
 * Holds one FaceConnection per wall face of a room for a placed object. Entries are built in the
 * constructor, and any face asked for later through the indexer or GetFaceGeometry gets one
 * created on demand.
 */
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;

namespace Snapping {
    public sealed class FaceConnectionMap : Dictionary<ConstructionFace, FaceConnection> {
        /// <summary>
        /// A null room or object is rejected at once, since every face connection depends on both.
        /// </summary>
        public FaceConnectionMap(Room room, RoomObjectBase lightObject, bool shiftMode) {
            if (room == null)
                throw new ArgumentNullException(nameof(room));
            if (lightObject == null)
                throw new ArgumentNullException(nameof(lightObject));
            Room = room;
            LightObject = lightObject;
            ShiftMode = shiftMode;
            CreateConnections();
        }

        private RoomObjectBase LightObject { get; set; }

        public Room Room { get; private set; }

        private bool ShiftMode { get; set; }

        private void CreateConnections() {
            Clear();
            // Floor and ceiling faces and faces shorter than 1 get no entry; if a face repeats,
            // the first connection is kept.
            foreach (var face in Room.Faces) {
                if (face.Construction is RoomFloor || face.Construction is RoomCeil)
                    continue;
                if (face.Length < 1)
                    continue;
                var fc = new FaceConnection(LightObject, face, ShiftMode);
                if(!ContainsKey(face))
                    Add(face, fc);
            }
        }

        /// <summary>
        /// Hides the dictionary indexer so a missing face is created and stored instead of
        /// throwing.
        /// </summary>
        public new FaceConnection this[ConstructionFace index] {
            get {
                if (!ContainsKey(index))
                    Add(index, new FaceConnection(LightObject, index, ShiftMode));
                return base[index];
            }
            set {
                base[index] = value;
            }
        }

        /// <summary>
        /// A missing face is logged to the console and added; the geometry comes from that
        /// connection's cache.
        /// </summary>
        public Object3D GetFaceGeometry(ConstructionFace face, PlacementSettings settings) {
            FaceConnection fcs = null;
            if (!ContainsKey(face)) {
                Console.WriteLine(@"FaceConnection for face " + face + @"doesn't exist");
                fcs = new FaceConnection(LightObject, face, ShiftMode);
                Add(face, fcs);
            }
            if (fcs == null)
                fcs = this[face];
            return fcs.BuildGeometry(settings);
        }
    }
}
