/*
 * Wraps the Windows DPAPI calls CryptProtectData and CryptUnprotectData from crypt32.dll to turn
 * byte arrays into protected bytes and back. Both directions copy managed input into unmanaged
 * HGlobal memory through CreateBlob and pass the UTF-8 bytes of the ENTROPY string as extra
 * entropy. Each then copies the native output back into a managed array and frees every non-zero
 * blob pointer in a finally block. Because both sides use the same entropy, Decrypt only recovers
 * data that Encrypt protected with it. Failures surface as a plain Exception whose message carries
 * the Win32 error text.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace ValvoRa
{
    /// <summary>
    /// This is the class used to encrypt and decrypt data with the Windows DPAPI.
    /// </summary>
    class EqlDPAPI
    {

        /// <summary>
        /// Mirrors the native DATA_BLOB layout, a byte count followed by a pointer to unmanaged
        /// memory, so the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DATA_BLOB
        {
            public int cbData;
            public IntPtr pbData;
        }

        /// <summary>
        /// Both calls receive this zero-filled, so no prompt data is supplied.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        internal struct CRYPTPROTECT_PROMPTSTRUCT
        {
            public int cbSize;
            public int dwPromptFlags;
            public IntPtr hwndApp;
            public String szPrompt;
        }

        /// <summary>
        /// Its UTF-8 bytes are the extra entropy for both calls; changing it means data protected
        /// earlier can no longer be decrypted here.
        /// </summary>
        private static String ENTROPY = "ENTROPY_PLACEHOLDER";

        //Flags for the dwFlags parameter of CryptProtectData and CryptUnProtectData
        private const int CRYPTPROTECT_UI_FORBIDDEN = 0x1;

        //Data protected with this flag can be decrypted by any user on the local machine.
        private const int CRYPTPROTECT_LOCAL_MACHINE = 0x4;

        /// <summary>
        /// SetLastError lets the parameterless Win32Exception below pick up the native error code
        /// after a failed call.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool CryptProtectData(ref DATA_BLOB pPlainText,
                                                    String szDescription,
                                                    ref DATA_BLOB pEntropy,
                                                    IntPtr pReserved,
                                                    ref CRYPTPROTECT_PROMPTSTRUCT pPrompt,
                                                    int dwFlags,
                                                    ref DATA_BLOB pCipherText);

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool CryptUnprotectData(ref DATA_BLOB pCipherText,
                                                     ref String pszDescription,
                                                     ref DATA_BLOB pEntropy,
                                                     IntPtr pReserved,
                                                     ref CRYPTPROTECT_PROMPTSTRUCT pPrompt,
                                                     int dwFlags,
                                                     ref DATA_BLOB pPlainText);

        /// <summary>
        /// This method encrypts data using the Crypto API's DPAPI,
        /// using the entropy string as additional entropy.
        /// </summary>
        /// <param name="data">byte array containing the data to protect</param>
        /// <returns>returns the encrypted bytes</returns>
        internal static byte[] Encrypt(byte[] data)
        {
            // Null input returns null without calling DPAPI, while an empty array still goes
            // through the call.
            if (data == null)
                return null;
            DATA_BLOB entropy = CreateBlob(Encoding.UTF8.GetBytes(ENTROPY));
            DATA_BLOB plainText = CreateBlob(data);
            // A zero-filled blob, with count 0 and a null pointer, which CryptProtectData fills
            // with the memory it allocates for the output.
            DATA_BLOB cipherText = CreateBlob(null);
            CRYPTPROTECT_PROMPTSTRUCT prompt = new CRYPTPROTECT_PROMPTSTRUCT();

            try
            {
                // The description is null and only the local-machine flag is set; a false return
                // leads to reading the last Win32 error.
                if (!CryptProtectData(ref plainText,
                                      null,
                                      ref entropy,
                                      IntPtr.Zero,
                                      ref prompt,
                                      CRYPTPROTECT_LOCAL_MACHINE,
                                      ref cipherText))
                {
                    throw new Win32Exception();
                }

                byte[] cipherBytes = new byte[cipherText.cbData];
                Marshal.Copy(cipherText.pbData, cipherBytes, 0, cipherText.cbData);

                return cipherBytes;
            }
            catch (Exception e)
            {
                // The rethrown Exception keeps only the inner message, not the original exception
                // object or its stack.
                throw new Exception("DPAPI was unable to encrypt data.\n" + e.Message);
            }
            finally
            {
                // Each pointer is freed only if it was set, which skips the output blob when the
                // call failed before filling it.
                if (entropy.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(entropy.pbData);

                if (plainText.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(plainText.pbData);

                if (cipherText.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(cipherText.pbData);
            }
        }

        /// <summary>
        /// Decrypt data using the Crypto API's DPAPI,
        /// using the entropy string as additional entropy.
        /// </summary>
        /// <param name="data">the encrypted data to decrypt</param>
        /// <returns>the decrypted bytes</returns>
        internal static byte[] Decrypt(byte[] data)
        {
            if (data == null)
                return null;
            DATA_BLOB entropy = CreateBlob(Encoding.UTF8.GetBytes(ENTROPY));
            DATA_BLOB cipherText = CreateBlob(data);
            DATA_BLOB plainText = CreateBlob(null);
            CRYPTPROTECT_PROMPTSTRUCT prompt = new CRYPTPROTECT_PROMPTSTRUCT();
            // Receives the description stored with the protected data; it is not used afterwards.
            String description = String.Empty;

            try
            {
                // Unlike Encrypt, no flags are passed here.
                if (!CryptUnprotectData(ref cipherText,
                                        ref description,
                                        ref entropy,
                                        IntPtr.Zero,
                                        ref prompt,
                                        0,
                                        ref plainText))
                {
                    //reports the last Win32 error
                    throw new Win32Exception();
                }

                // cbData reports how many plaintext bytes DPAPI produced, and exactly that many
                // are copied out of the native buffer.
                byte[] plainBytes = new byte[plainText.cbData];
                Marshal.Copy(plainText.pbData, plainBytes, 0, plainText.cbData);

                return plainBytes;
            }
            catch (Exception e)
            {
                throw new Exception("DPAPI was unable to decrypt data.\n" + e.Message);
            }
            finally
            {
                if (entropy.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(entropy.pbData);

                if (cipherText.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(cipherText.pbData);

                if (plainText.pbData != IntPtr.Zero)
                    Marshal.FreeHGlobal(plainText.pbData);
            }
        }

        /// <summary>
        /// The blob's memory must be freed by the caller with Marshal.FreeHGlobal. For null input
        /// it stays zeroed, so it can serve as an output parameter and is skipped by the frees.
        /// </summary>
        private static DATA_BLOB CreateBlob(byte[] data)
        {
            DATA_BLOB blob = new DATA_BLOB();

            if (data != null)
            {
                blob.cbData = data.Length;
                blob.pbData = Marshal.AllocHGlobal(data.Length);
                Marshal.Copy(data, 0, blob.pbData, data.Length);
            }

            return blob;
        }
    }
}
