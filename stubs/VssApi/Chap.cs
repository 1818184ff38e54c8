// Stand-in for the storage vendor's VSS requestor interop: CHAP authentication against the array.
// The array's expected credentials are tester input (vss/chap: group TAB management|snapshot TAB
// user TAB secret); the host's credentials are the ones the snap-in stores in the registry
// (HKLM\<ChapKey>\<group>\<Management|Snapshots> values "U" and "S", the global snapshot entry on
// the base key, "S" protected with CryptProtectData). A failed login is recorded where the snap-in
// reads it: the group under LastFailedGroup, and for snapshot access also LastFailedSnapshot.
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Interop.SolbemexVssApi
{
    internal static class Chap
    {
        // Registry names shared with the snap-in's InternalResources (REG_SETTING_CHAP,
        // REG_SETTING_MNGMNT, REG_SETTING_SNAP, REG_VAL_LAST_FAILD_GRP, REG_VAL_LAST_FAILD_SNAP).
        internal const string ChapKey = @"SOFTWARE\CyleRia\ValvoRa\Settings\CHAP";
        internal const string ManagementKey = "Management";
        internal const string SnapshotsKey = "Snapshots";
        internal const string LastFailedGroup = "LastFailedChapGroup";
        internal const string LastFailedSnapshot = "LastFailedChapSnapshot";

        // The optional entropy the snap-in protects the secret with (EqlDPAPI).
        const string Entropy = "ENTROPY_PLACEHOLDER";

        /// <summary>True if the host's stored credentials match what the group expects (or it expects none).</summary>
        internal static bool Check(string group, bool snapshotAccess)
        {
            string access = snapshotAccess ? "snapshot" : "management";
            string[] expected = null;
            foreach (string[] row in Store.Read(Store.Vss("chap")))
            {
                if (row[0] == group && String.Equals(Store.Cell(row, 1), access, StringComparison.OrdinalIgnoreCase))
                {
                    expected = row;
                }
            }
            if (expected == null)
            {
                return true;
            }

            RegistryKey baseKey = Registry.LocalMachine.OpenSubKey(ChapKey);
            if (baseKey == null)
            {
                return false;
            }
            RegistryKey key = baseKey.OpenSubKey(group + @"\" + (snapshotAccess ? SnapshotsKey : ManagementKey));
            if (Matches(key, expected))
            {
                return true;
            }
            // Snapshot access falls back on the global snapshot entry.
            return snapshotAccess && Matches(baseKey, expected);
        }

        static bool Matches(RegistryKey key, string[] expected)
        {
            if (key == null)
            {
                return false;
            }
            object user = key.GetValue("U");
            string secret = Secret(key.GetValue("S"));
            return user != null && user.ToString() == Store.Cell(expected, 2) && secret == Store.Cell(expected, 3);
        }

        static string Secret(object value)
        {
            if (value is string)
            {
                return (string)value;
            }
            byte[] cipher = value as byte[];
            if (cipher == null)
            {
                return null;
            }
            try
            {
                byte[] plain = Unprotect(cipher);
                return (plain == null) ? null : Encoding.ASCII.GetString(plain);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Records a failed login where the snap-in reads it.</summary>
        internal static void RecordFailure(string group, bool snapshotAccess, string objectName)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(ChapKey);
            key.SetValue(LastFailedGroup, group);
            if (snapshotAccess)
            {
                key.SetValue(LastFailedSnapshot, objectName);
            }
            else
            {
                key.DeleteValue(LastFailedSnapshot, false);
            }
            // Not closed: on Mono, closing drops the key that a caller in this process still holds.
            key.Flush();
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DATA_BLOB
        {
            public int cbData;
            public IntPtr pbData;
        }

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool CryptUnprotectData(ref DATA_BLOB pCipherText, ref string pszDescription, ref DATA_BLOB pEntropy,
            IntPtr pReserved, IntPtr pPrompt, int dwFlags, ref DATA_BLOB pPlainText);

        static byte[] Unprotect(byte[] cipher)
        {
            byte[] entropyBytes = Encoding.UTF8.GetBytes(Entropy);
            DATA_BLOB input = new DATA_BLOB();
            DATA_BLOB entropy = new DATA_BLOB();
            DATA_BLOB output = new DATA_BLOB();
            input.pbData = Marshal.AllocHGlobal(cipher.Length);
            input.cbData = cipher.Length;
            Marshal.Copy(cipher, 0, input.pbData, cipher.Length);
            entropy.pbData = Marshal.AllocHGlobal(entropyBytes.Length);
            entropy.cbData = entropyBytes.Length;
            Marshal.Copy(entropyBytes, 0, entropy.pbData, entropyBytes.Length);
            try
            {
                string description = null;
                // CRYPTPROTECT_UI_FORBIDDEN
                if (!CryptUnprotectData(ref input, ref description, ref entropy, IntPtr.Zero, IntPtr.Zero, 0x1, ref output))
                {
                    return null;
                }
                byte[] plain = new byte[output.cbData];
                Marshal.Copy(output.pbData, plain, 0, output.cbData);
                return plain;
            }
            finally
            {
                Marshal.FreeHGlobal(input.pbData);
                Marshal.FreeHGlobal(entropy.pbData);
            }
        }
    }
}
