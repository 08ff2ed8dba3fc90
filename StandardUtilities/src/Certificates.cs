/*
 * Declares two sequential-layout structs shaped for Windows CryptoAPI marshaling; the key-provider
 * struct marshals its two strings as UTF-16 string pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace StandardUtilities
{
    internal struct CERT_NAME_BLOB { public int cbData; public IntPtr pbData; }
    internal struct CRYPT_KEY_PROV_INFO { [MarshalAs(UnmanagedType.LPWStr)] public string pwszContainerName; [MarshalAs(UnmanagedType.LPWStr)] public string pwszProvName; public uint dwProvType, dwFlags, cProvParam; public IntPtr rgProvParam; public uint dwKeySpec; }
}
