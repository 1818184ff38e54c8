/*
 * Declares static P/Invoke entry points into kernel32 for volume labels, drive types and mount
 * points, and into user32 for finding, measuring and moving windows. GetVolumeName is the only
 * managed helper. It turns a mount point into a volume name through a 256-character buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ValvoRa
{
    public class SolbemexStorageApi
    {
        // ==============================================================================
        // imports from KERNEL32.DLL
        // ==============================================================================
        [DllImport("kernel32.dll")]
        public static extern int GetVolumeInformation(
            string strPathName,
            System.Text.StringBuilder strVolumeLabelBuffer,
            uint uintVolumeLabelSize,
            ref uint uintVolumeSerialNumber,
            ref uint uintMaximumComponentLength,
            ref uint uintFileSystemFlags,
            System.Text.StringBuilder strFileSystemNameBuffer,
            uint uintFileSystemNameSize);

        [DllImport("kernel32.dll")]
        public static extern uint GetDriveType(string strPathName);

        [DllImport("kernel32.dll")]
        public static extern bool GetVolumeNameForVolumeMountPoint(
            string strMount,
            System.Text.StringBuilder strVolumeGuidBuffer,
            uint uintVolumeGuidSize);

        /// <summary>
        /// The handle this returns is passed to FindNextVolumeMountPoint and must then be released
        /// with FindVolumeMountPointClose.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint FindFirstVolumeMountPoint(
            string strRootPathName,
            System.Text.StringBuilder strVolumeMountPointBuffer,
            uint uintBufferLength);

        /// <summary>
        /// Each call writes the next mount point into the buffer. It returns false once no more
        /// remain or on error.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool FindNextVolumeMountPoint(
            uint uintFindVolumeMountPointHandle,
            System.Text.StringBuilder strVolumeMountPointBuffer,
            uint uintBufferLength);

        [DllImport("kernel32.dll")]
        public static extern bool FindVolumeMountPointClose(uint uintFindVolumeMountPointHandle);

        [DllImport("kernel32.dll")]
        public static extern bool DeleteVolumeMountPoint(string strVolumeMountPoint);

        [DllImport("kernel32.dll")]
        public static extern bool SetVolumeLabel(string rootPathName, string volumeLabel);

        [DllImport("kernel32.dll")]
        public static extern int GetLastError();

        /// <summary>
        /// With SetLastError set, a failure code can be read afterwards through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError=true)]
        public static extern IntPtr FindWindow(string className, string title);

        /// <summary>
        /// Fills the RECT passed by reference with the window's client area.
        /// </summary>
        [DllImport("user32.dll", SetLastError=true)]
        public static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// The mount path follows the Win32 rule for this call and needs a trailing backslash.
        /// </summary>
        public static string GetVolumeName(string mount)
        {
            StringBuilder volumeName = new StringBuilder(256);
            // The builder's capacity is passed as the buffer size. The Boolean result is not
            // checked, so the caller gets whatever text the buffer holds, which is empty if
            // nothing was written.
            SolbemexStorageApi.GetVolumeNameForVolumeMountPoint(mount, volumeName, (uint)volumeName.Capacity);
            return (volumeName.ToString());
        }
    }
}
