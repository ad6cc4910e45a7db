/*
 * Declares the contract for a view that animates the camera between viewpoints, with playback
 * state, play, pause, stop and reset controls, and events for the animation ending or a viewpoint
 * being reached.
 */
using System;
using Priteza.Datamodel.Viewpoints;
using App.RoomEditor;

namespace Animation
{
    public interface IAnimationView
    {
        Viewpoint GetCurrentViewpoint();
        bool IsAnimating { get; }
        bool IsPaused { get; }
        bool IsLooping { get; }
        void Play();
        void Pause();
        void Stop();
        void Reset();
        void MoveCamera(Viewpoint from, Viewpoint to);
        void ApplyCurrentViewpoint();
        void Finish();
        void Detach();
        event EventHandler AnimationEnded;
        event ViewpointAnimationController.ViewpointReachedHandler PriteZaViewpointReached;
    }
}
