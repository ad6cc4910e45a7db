using System;
using System.Collections.Generic;
using EditorTools;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Texture;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Presentation3d.Common;

namespace App.RoomEditor
{
    /// <summary>
    /// Этот класс представляет собой набор методов-помощников для поиска объектов в интерактивном режиме.
    /// <para>
    /// Все методы класса статические.
    /// </para>
    /// </summary>
    class SceneLookup
    {
        /// <summary>
        /// Получить объект GroupObject выбранного объекта
        /// </summary>
        /// <param name="pickObject"> Выбранный объект</param>
        public static Priteza.Datamodel.Architect.GroupObjects.GroupObject FindGroupOfObject(object pickObject)
        {
            // A room object is resolved only through group membership. If no group lists it, null
            // is returned and the mural and surface lookups below are never tried.
            var roomObject = pickObject as RoomObject;

            if (roomObject != null)                          // Пик комнатного объекта     
            {
                // The explicit cast throws InvalidCastException if GroupObjects is not a
                // List<GroupObject> at run time. The same holds for the other casts to List in
                // this class.
                foreach (var gr in (List<GroupObject>)Get.Document.CurrentRoom.GroupObjects)
                {
                    foreach (var ro in gr.RoomObjects)
                    {
                        if (ro == roomObject)
                            return gr;
                    }
                }

                return null;
            }

            // Apertures, their rotatable geometry and half-aperture surfaces map to a mural, and
            // that mural's Group is returned directly. This happens before the counter-top and
            // region scans.
            var mural = GetMuralOf(pickObject);

            if (mural != null)             // Пик мурала,фасеты, материала мурала
            {
                return mural.Group;
            }

            var mural2 = pickObject as CounterTopMural;

            if (mural2 != null)
            {
                return FindGroupOfCounterTop(mural2);
            }

            // Only TexturedRegion and TileRegion picks yield a surface. Any other object,
            // including null, ends here with null.
            var surface = GetSurfaceOf(pickObject);     // Пик отверстия,дек. поверхности и окантовки

            if (surface == null)
                return null;

            GroupObject resGroup = null;

            // A surface matches a group when its construction is one of the group's murals, or
            // when it is the surface of one of that mural's faces. The first match wins, and the
            // checks below leave both loops at once.
            foreach (GroupObject gritem in (List<GroupObject>)Get.Document.CurrentRoom.GroupObjects)
            {
                foreach (var muritem in gritem.Murals)
                {
                    if (surface.Construction == muritem)
                    {
                        resGroup = gritem;
                        // Leaves the mural loop, so the face scan is skipped for this mural.
                        break;
                    }

                    foreach (ConstructionFace suface in (List<ConstructionFace>)muritem.AllFaces)
                    {
                        if (suface.Surface == surface)
                        {
                            resGroup = gritem;
                            break;
                        }
                    }

                    if (resGroup != null)
                    {
                        break;
                    }
                }

                if (resGroup != null)
                {
                    break;
                }
            }

            return resGroup;
        }
        /// <summary>
        /// Groups are scanned in order, and the first one whose murals contain an equal counter-top
        /// wins.
        /// </summary>
        private static GroupObject FindGroupOfCounterTop(CounterTopMural counterTopMural)
        {
            GroupObject resGroup = null;

            foreach (GroupObject gritem in (List<GroupObject>)Get.Document.CurrentRoom.GroupObjects)
            {
                foreach (var muritem in gritem.Murals)
                {
                    if (muritem.Equals(counterTopMural))
                    {
                        return gritem;
                    }
                }
            }

            // Reached only when no group holds the counter-top, so the result is null.
            return resGroup;
        }

        /// <summary>
        /// Получить Surface выбранного объекта
        /// </summary>
        /// <param name="pickObject"> Выбранный объект</param>
        private static Surface GetSurfaceOf(object pickObject)
        {
            Surface resSurface = null;

            var texturedRegion = pickObject as TexturedRegion;
            var tileRegion = pickObject as TileRegion;

            // TexturedRegion is tested before TileRegion, so an object that is both yields the
            // textured region's surface.
            if (texturedRegion != null)         // Пик окантовки
            {
                resSurface = texturedRegion.Surface;
            }
            else if (tileRegion != null)        // Пик декоротивной поверхности
            {
                resSurface = tileRegion.Surface;
            }
            return resSurface;
        }

        /// <summary>
        /// Получить мурал, к которому относится выбранный объект
        /// </summary>
        /// <param name="pickObject"> Выбранный объект</param>
        public static Mural GetMuralOf(object pickObject)
        {
            var aperture = pickObject as Aperture;
            var rotatableGeometry = pickObject as RotatableGeometry;

            // An aperture whose parent is not a Mural returns null without trying the later cases.
            if (aperture != null)
                return aperture.Parent as Mural;

            // Geometry with no parent falls through to the surface lookup instead of being
            // dereferenced.
            if (rotatableGeometry != null && rotatableGeometry.Parent != null)
                return rotatableGeometry.Parent.Parent as Mural;

            var surface = GetSurfaceOf(pickObject);
            if (surface != null)
            {
                // Only half-aperture surfaces lead to a mural here. A region lying on a mural's
                // own surface gives null.
                var halfAperture = surface.Construction as HalfAperture;
                return halfAperture?.Aperture.Parent as Mural;
            }

            return null;
        }

        /// <summary>
        /// Метод поиска мурала на сайд виде
        /// </summary>
        /// <param name="pickObject"> Выбранный объект</param>
        /// <param name="point3D"> Координаты точки</param>
        public static Mural FindMuralAt(object pickObject, Point3D point3D)
        {
            Surface surface = null;

            var texturedRegion = pickObject as TexturedRegion;
            var tileRegion = pickObject as TileRegion;
            var counterTopMural = pickObject as CounterTopMural;

            if (texturedRegion != null)
                surface = texturedRegion.Surface;
            else if (tileRegion != null)
                surface = tileRegion.Surface;
            else if (counterTopMural != null)
                return counterTopMural;

            if (surface == null)
            {
                return null;
            }

            return FindMuralOnSurface(surface, point3D);
        }

        /// <summary>
        /// Метод поиска мурала
        /// </summary>
        /// <param name="surface"> Выбранная поверхность</param>
        /// <param name="point3D"> Координаты точки</param>
        public static Mural FindMuralOnSurface(Surface surface, Point3D point3D)
        {
            // A NaN point cannot be projected or tested, so it yields no mural.
            if (surface == null || point3D.IsNaN())
                return null;

            // Slave regions are tested before the host surface, so a mural lying on top of another
            // surface wins over that surface's own mural. The point is projected into each slave's
            // own surface before the containment test.
            foreach (var region in (List<MainRegion>)surface.MainRegion.Slaves)
            {
                var slaveMural = region?.Surface?.Construction as Mural;
                if (slaveMural != null)
                {
                    var rSurfPoint = region.Surface.Project(point3D);

                    if (region.FullArea.ApproximateContains(rSurfPoint))
                    {
                        return slaveMural;
                    }
                }
            }

            if (surface.Construction is Mural mural)
            {
                var surfPoint = surface.Project(point3D);

                if (surface.MainRegion.FullArea.ApproximateContains(surfPoint))
                {
                    return mural;
                }
            }

            // The half-aperture fallback takes the aperture's owner with no point test, so any
            // point on such a surface gives that mural.
            var halfAperture = surface?.Construction as HalfAperture;
            var halfApertureMural = halfAperture?.Aperture?.Owner as Mural;
            if (halfApertureMural != null)
            {
                return halfApertureMural;
            }

            return null;
        }

        /// <summary>
        /// Метод поиска стены
        /// </summary>
        /// <param name="surface"> Выбранная поверхность</param>
        /// <param name="point"> Координаты точки</param>
        public static Wall FindWallNear(Surface surface, Point3D point)
        {
            // The surface must not be null. Slaves are examined only when the surface itself
            // belongs to a wall; otherwise the result is null.
            var wall = surface.Construction as Wall;
            if (wall != null)
            {
                var direction = wall.Direction;

                // Walls are compared by the distance from their midpoint at height 0. For example,
                // StartPoint (0,0), Direction (1,0) and Length 4 give (2,0,0).
                var point3D = new Point3D(wall.StartPoint + direction * wall.Length / 2.0, 0);
                var minDist = point3D.Distance(point);

                foreach (var region in (List<MainRegion>)surface.MainRegion.Slaves)
                {
                    var slaveWall = region.Surface.Construction as Wall;
                    if (slaveWall != null)
                    {
                        point3D = new Point3D(slaveWall.StartPoint + slaveWall.Direction * slaveWall.Length / 2.0, 0);
                        var dist = point3D.Distance(point);

                        // With >=, a slave at the same distance replaces the current choice, so
                        // ties go to the last such slave.
                        if (minDist >= dist)
                        {
                            minDist = dist;
                            wall = slaveWall;
                        }
                    }
                }
            }

            return wall;
        }

        /// <summary>
        /// Метод поиска источника освещения для добавления элемента
        /// </summary>
        /// <param name="point"> Координаты точки на экране</param>
        /// <param name="toolManager"> Менеджер инструментов</param>
        public static Light FindLightAt(Point2D point, ToolManager2 toolManager)
        {
            var mode = Get.UIManager.WorkMode;

            // In light and spotlight placement modes, the pick is limited to Light and SpotLight
            // and restrictTo is false. In every other mode, restrictTo is true and no type list is
            // passed.
            var override_rules = mode == WorkModes.LIGHT_PLACEMENT ||
                                 mode == WorkModes.SPOTLIGHT_PLACEMENT;

            var restrictTo = !override_rules;

            var requiredTypes = override_rules ? new List<Type>
            {
                typeof(Light),
                typeof(SpotLight)
            } : null;

            var ignoreTypes = null as List<Type>;

            // Screen coordinates are truncated to int, so (10.7, 3.2) picks at (10, 3). A picked
            // object that is not a Light gives null.
            var dragLight = toolManager.View.Pick((int)point.X, (int)point.Y, restrictTo, requiredTypes, ignoreTypes) as Light;

            return dragLight;
        }

        /// <summary>
        ///     Поиск TiledRegion (если выбран TiledRegion или его TileRegion).
        /// </summary>
        /// <param name="pickObject">Возможный TiledRegion или TileRegion</param>
        /// <returns>Null, если во входном параметре не было TiledRegion или TileRegion</returns>
        public static TiledRegion GetTiledRegionOf(object pickObject)
        {
            var region = pickObject as TiledRegion;

            if (region == null)
            {
                var tile = pickObject as TileRegion;
                if (tile != null)
                {
                    region = tile.TiledRegion;
                }
            }

            return region;
        }

        /// <summary>
        ///     Поиск Region (возможно TexturedRegion или TiledRegion)
        ///     по объекту который был ранее пикнут с помощью функции Pick.
        /// </summary>
        /// <param name="pickObject">Объект, который был ранее пикнут.</param>
        /// <returns>
        ///     null, если переданный объект выбранного геометрического примитива
        ///     не связан с объектом Region.
        /// </returns>
        /// <remarks>
        ///     Перед вызовом данного метода необходимо вызвать функцию Pick
        ///     иначе результа запроса может быть не ожидаем.
        /// </remarks>
        public static Region GetRegionOf(object pickObject)
        {
            var region = pickObject as Region;

            // A TileRegion is not returned as itself. It falls through so that its owning
            // TiledRegion is returned instead.
            if (region != null && !(region is TileRegion))
            {
                return region;
            }

            return GetTiledRegionOf(pickObject);
        }

        /// <summary>
        /// Получает отверстие по объекту, который был ранее был
        /// выбран с помощью функции 'Pick'.
        /// </summary>
        /// <param name="pickObject">
        /// Объект, который ранее был выбран с помощью функции 'Pick'.
        /// </param>
        /// <returns>
        /// Null, если выбранный геометрический объект не связан с объектом 
        /// типа 'Aperture'.
        /// </returns>
        /// <remarks>
        /// Перед вызовом данного метода необходимо вызвать функцию 'Pick'
        /// иначе результат запроса может быть не верен.
        /// </remarks>
        public static Aperture GetApertureOf(object pickObject)
        {
            var aperture = pickObject as Aperture;
            if (aperture != null)
            {
                return aperture;
            }

            var geometry = pickObject as RotatableGeometry;

            if (geometry != null)
            {
                // запрос отверстия через persistent модель
                aperture = geometry.Parent as Aperture;
            }

            // TranslatableGeometry is tried only when the earlier cases found no aperture.
            if (aperture == null)
            {
                var translatableGeometry = pickObject as Priteza.Geom3D.Objects3d.TranslatableGeometry;

                if (translatableGeometry != null)
                {
                    aperture = translatableGeometry.Parent as Aperture;
                }
            }

            return aperture;
        }

        /// <summary>
        /// Получение комнатного объекта.
        /// </summary>
        public static RoomObject GetRoomObjectOf(object pickObject)
        {
            // Если комнатный, то возвращаем.
            var ro = pickObject as RoomObject;
            if (ro != null)
                return ro;

            // А иначе получим через его объект геомерии.
            var geometry = pickObject as TransformableRoomObjectGeometry;
            if (geometry != null)
            {
                // Geometry whose parent is not a room object yields null.
                ro = geometry.Parent as RoomObject;
                if (ro != null)
                    return ro;
            }

            return null;
        }

    }
}
