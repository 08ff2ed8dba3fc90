/*
 * Declares three crypt32.dll functions that encode an X.500 name, create a self-signed certificate
 * and release a certificate context.
 */
using System;
using System.Runtime.InteropServices;

namespace StandardUtilities
{
	public class Win32
	{
		/// <summary>
		/// SetLastError lets callers read the Win32 error with Marshal.GetLastWin32Error after a
		/// failed call; a non-zero context returned here is later released with
		/// CertFreeCertificateContext.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError = true)]
		internal static extern IntPtr CertCreateSelfSignCertificate(
			IntPtr hProv,
			ref CERT_NAME_BLOB pSubjectIssuerBlob,
			uint dwFlagsm,
			ref CRYPT_KEY_PROV_INFO pKeyProvInfo,
			IntPtr pSignatureAlgorithm,
			IntPtr pStartTime,
			IntPtr pEndTime,
			IntPtr other);

		[DllImport("crypt32.dll", SetLastError = true)]
		internal static extern bool CertStrToName(
			UInt32 dwCertEncodingType,
			string pszX500,
			UInt32 dwStrType,
			IntPtr pvReserved,
			[In, Out] byte[] pbEncoded,
			ref UInt32 pcbEncoded,
			IntPtr other
		);

		[DllImport("crypt32.dll", SetLastError = true)]
		internal static extern bool CertFreeCertificateContext(IntPtr hCertStore);
	}
}
