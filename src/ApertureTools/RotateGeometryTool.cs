/*
 * Collects, for an aperture, the ground outlines of the current room's other murals and room
 * objects whose height span overlaps the aperture's span, as paths the rotation tool can test
 * against. The rotation tool refreshes its state when activated and does not support dragging.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D.Objects3d;
using EditorTools;

namespace ApertureTools
{
	internal partial class RotateGeometryTool : ApertureManipulationTool<RotatableGeometry>
	{
		public RotateGeometryTool(ToolManager2 view)
			: base(view, "Hand_Rotate_.cur")
		{
		}

		protected override void OnActivating()
		{
			UpdateState();
		}

		protected override bool CanDrag
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the magnitude of an angle rounded to a whole number, e.g. -12.6 gives 13.
		/// </summary>
		double GetAnglef(double angle)
		{
			var result = Math.Abs(angle);
			result = Math.Round(result, 0);
			return result;
		}

		/// <summary>
		/// Throws when no current room is set. The aperture's vertical span runs from its mounting
		/// height plus 0.1 up to its mounting height plus its height; e.g. mounting height 100 and
		/// height 200 give 100.1 to 300.
		/// </summary>
		private static List<GeneralPath> GetAperturesInMountingIntervals(Aperture aperture)
		{
			var room = Get.CurRoom;
			if (room == null)
			{
				throw new System.ApplicationException("No current room set but aperture exists.");
			}

			double entityMountingHeight = aperture.MountingHeight;
			double height = aperture.Height;
			double lowerMountingGround = entityMountingHeight + 0.1;
			double upperMountingGround = entityMountingHeight + height;

			var result = new List<GeneralPath>();

			foreach (var mural in room.Murals)
			{
				if (mural != aperture.Parent)
				{
					double muralElementMountingHeight = mural.GlobalMountingHeight;
					// A mural counts unless it starts above the span's top or ends below its
					// bottom, so one starting exactly at the top (300 in the example) is still
					// included; the aperture's own parent mural is skipped.
					if (!(muralElementMountingHeight
						  > upperMountingGround) && !(muralElementMountingHeight
													  + mural.Height
													  < lowerMountingGround))
					{
						// The mural's ground shape is scaled by 30 through the protected scaler
						// before it is wrapped as a path.
						var shapeGround = ShapeScaler.ScaleShapeProtected(mural.GetShapeOnGround(), 30.0);

						result.Add(new GeneralPath(shapeGround));
					}
				}
			}

			foreach (var other in room.RoomObjects)
			{
				double entityMountingHeightOther = other.GlobalMountingHeight;
				// Same overlap test as for murals, except that objects whose mounting height lies
				// within 0.001 of the span's top are also excluded; their outlines are used
				// unscaled.
				if (!(entityMountingHeightOther > upperMountingGround)
					&& !(Math.Abs(entityMountingHeightOther - upperMountingGround) < 0.001)
					&& !(entityMountingHeightOther + other.Height < lowerMountingGround))
				{
					result.Add(new GeneralPath(other.GetShapeOnGround()));
				}
			}

			return result;
		}
	}
}
