/*
 * Holds the placement options used by the 3D editing tools, with a shared instance in Shared. The
 * snapping flag and the snap distance live in static fields, so every instance reads and writes
 * the same values, and their change events are static too. TransformationMode is kept per
 * instance. Each setter raises its event with a null sender on every assignment, even when the
 * value has not changed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Controls.Nodes.DataModel;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using Priteza.Wrapper3D.Commands;
using Priteza.Wrapper3D.Commands.Move;

namespace EditorTools
{
    public class PlacementSettings
    {
        public static PlacementSettings Shared { get; } = new PlacementSettings();

        public event EventHandler TransformationModeChanged;

        private Options transformationMode;

        public Options TransformationMode
        {
            get { return transformationMode; }
            set
            {
                transformationMode = value;
                // Fires even when the same mode is assigned again.
                if (TransformationModeChanged != null) TransformationModeChanged.Invoke(null, EventArgs.Empty);
            }
        }

        public static event EventHandler IsSnappingEnabledChanged;

        /// <summary>
        /// Snapping starts enabled.
        /// </summary>
        private static bool isSnappingEnabled = true;

        public bool IsSnappingEnabled
        {
            get { return isSnappingEnabled; }
            set
            {
                isSnappingEnabled = value;
                if (IsSnappingEnabledChanged != null) IsSnappingEnabledChanged.Invoke(null, EventArgs.Empty);
            }
        }

        public double DefaultMountingHeight { get; set; }

        public bool KeepCurrentConnector { get; set; }

        private static double objectSnapDistance = DefaultSnapDistance;

        public static event EventHandler OnObjectSnapDistanceChanged;

        public const double DefaultSnapDistance = 50;

        public double ObjectSnapDistance
        {
            get { return objectSnapDistance; }
            set
            {
                // NaN is checked first because every comparison with NaN is false, so it would
                // otherwise pass the range test below.
                if (double.IsNaN(value)) throw new ArgumentOutOfRangeException("value");
                // The accepted range is 0 to 1000 inclusive; for example, 1000 is stored and
                // 1000.1 throws. When the setter throws, the field and the event are untouched.
                if (value < 0 || value > 1000) throw new ArgumentOutOfRangeException("value");
                objectSnapDistance = value;
                if (OnObjectSnapDistanceChanged != null) OnObjectSnapDistanceChanged.Invoke(null, EventArgs.Empty);
            }
        }

        public bool SnapToDefaultMountingHeight { get; set; }

        public bool IsPlaceOutsideRoomAllowed { get; set; }
    }
}
