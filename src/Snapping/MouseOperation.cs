namespace Snapping
{
    /// <summary>What a drag in the 3D view does with the camera (see MouseStateTracker).</summary>
    internal enum MouseOperation
    {
        None,
        /// <summary>Right and left button with a centre: turns round the centre, nearer or farther.</summary>
        RotateTransform,
        /// <summary>Right button with a centre: turns round the centre.</summary>
        RotateObject,
        /// <summary>Turns the view direction where the camera stands.</summary>
        Tilt,
        /// <summary>Middle button: moves the camera in its horizontal plane.</summary>
        TiltDefaultPlane
    }
}
