/*
 * Defines the import contract: a store builds 3D objects from a named source, reports problems
 * with a point and severity through a callback, and keeps or discards results.
 */
using Priteza.Geom3D.Objects3d;
using Point2D = System.Drawing.Point;

namespace App.Import
{
    public delegate void ErrorReporter(Point2D position, ErrorKind errorType, string message);
    public enum ErrorKind
    {
        NoError, Failed, Warning, Error
    }
    public interface IObjectStore
    {
        Object3D CreateObject3D(string source, string name, ErrorReporter errorReporter);
        string GetDescription();
        string GetLabel();
        void KeepObject(Object3D obj);
        void DiscardObject(Object3D obj);
    }
}
