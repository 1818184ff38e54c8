using System;
using System.Runtime.InteropServices;

namespace ValvoRa
{
    /// <summary>
    /// Window rectangle as user32 fills it: left, top, right and bottom edges in screen pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
