/*
 * Enumerations for camera animation settings, and a struct whose fields follow the order of a
 * Win32 window message.
 */
using System;
using System.Drawing;

namespace CameraAnimations
{
    public enum TransformationKind
    {
        Thin = 10,
        Thick = 20,
        /// <summary>
        /// Rotation and Translation share Thin's and Thick's values, so each pair compares equal
        /// and ToString may print either name.
        /// </summary>
        Rotation = Thin,
        Translation = Thick
    }
    public enum InterpolationMode
    {
        None = 0,
        Linear = 10,
        Bezier = 20,
        CatmullRom = 30
    }
    public enum Tier
    {
        Level1 = 10,
        Level2 = 20,
        Level3 = 30,
        Level4 = 40,
        Level5 = 50,
        Level6 = 60,
        Level7 = 70
    }
    struct NativeMessage
    {
        public IntPtr Window;
        public uint Message;
        public IntPtr WParam;
        public IntPtr LParam;
        public uint Time;
        public Point Position;
    }
}
