using System;

namespace ValvoRa
{
    /// <summary>
    /// Constants from the Windows header WinBase.h that the volume code compares against.
    /// </summary>
    public class WinBase
    {
        // File system flag returned by GetVolumeInformation for a read-only volume
        public const uint FILE_READ_ONLY_VOLUME = 0x00080000;

        // The find handle of FindFirstVolumeMountPoint is declared as uint, so this is the
        // 32-bit form of (HANDLE)-1.
        public const uint INVALID_HANDLE_VALUE = 0xFFFFFFFF;
    }
}
