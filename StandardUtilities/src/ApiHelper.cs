/*
 * Builds and sends HttpWebRequest calls. CreateHttpWebRequest sets the method, content type,
 * keep-alive, an optional certificate callback and headers, then writes any body, and
 * CreateAndSendAndReadHttpWebRequest sends one such request and returns the response text. The
 * Prepare*Authorization methods produce Authorization header pairs for the headers array, and
 * CleanEndpointPath normalizes path strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace StandardUtilities
{
    public static class ApiHelper
    {
        public const string ContentType_AppJson = "application/json";
        public const string ContentType_AppJsonVndApi = "application/vnd.api+json";
        public const string ContentType_AppOctetStream = "application/octet-stream";
        public const string ContentType_AppXWWWFormUrlencoded = "application/x-www-form-urlencoded";
        public const string ContentType_TextPlain = "text/plain";
        public const string ContentDisposition = "Content-Disposition";

        public const string HttpMethod_GET = "GET";
        public const string HttpMethod_POST = "POST";
        public const string HttpMethod_PATCH = "PATCH";
        public const string HttpMethod_DELETE = "DELETE";
        public const string HttpMethod_PUT = "PUT";

        public static string CleanEndpointPath(string endpPath)
        {
            // Null input returns null. Whitespace is trimmed first so that slashes behind spaces
            // are still reached, and all leading and trailing slashes are removed: " /Api/Users//
            // " gives "api/users".
            return endpPath?.Trim().TrimStart('/').TrimEnd('/').ToLower();
        }

        public static HttpWebRequest CreateHttpWebRequest(string cmdUrl, string reqData, string httpMethod, string contentType = ContentType_AppJson, bool keepAlive = false, bool acceptAllSSL = false, params KeyValuePair<string, string>[] headers)
        {
            var httpRequest = (HttpWebRequest)WebRequest.Create(cmdUrl);
            httpRequest.Method = httpMethod;
            httpRequest.ContentType = contentType;
            // Zero is the length for a request without a body; it is replaced below when reqData
            // is given.
            httpRequest.ContentLength = 0;
            httpRequest.KeepAlive = keepAlive;

            // The callback returns true for every certificate, whatever its policy errors.
            if (acceptAllSSL)
            {
                httpRequest.ServerCertificateValidationCallback += delegate (
                    object sender,
                    X509Certificate cert,
                    X509Chain chain,
                    System.Net.Security.SslPolicyErrors error)
                {
                    return true;
                };
            }

            // Headers are added before the body is written because a request's headers can no
            // longer change once GetRequestStream has been called.
            if (headers != null)
            {
                foreach (var h in headers)
                {
                    httpRequest.Headers.Add(h.Key, h.Value);
                }
            }

            if (reqData != null)
            {
                var postData = new UTF8Encoding(false).GetBytes(reqData);

                // ContentLength counts UTF-8 bytes, not characters, so "é" adds 2. StreamWriter's
                // default encoding is also UTF-8 without a byte order mark, so the bytes it writes
                // match this count.
                httpRequest.ContentLength = postData.Length;

                using (var stream = new StreamWriter(httpRequest.GetRequestStream()))
                {
                    stream.Write(reqData);
                }
            }

            return httpRequest;
        }

        public static string CreateAndSendAndReadHttpWebRequest(string cmdUrl, string reqData, string httpMethod, string contentType = ContentType_AppJson, params KeyValuePair<string, string>[] headers)
        {
            // Always sends with keep-alive off and normal certificate validation. A non-success
            // status makes GetResponse throw a WebException, so only successful response bodies
            // reach the reader.
            using (var resp = (HttpWebResponse)CreateHttpWebRequest(cmdUrl, reqData, httpMethod, contentType, false, false, headers).GetResponse())
            {
                using (var reader = new StreamReader(resp.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static KeyValuePair<string, string> PrepareAuthorization(string authValue)
        {
            return new KeyValuePair<string, string>("Authorization", authValue);
        }
        public static KeyValuePair<string, string> PrepareBearerAuthorization(string token)
        {
            return PrepareAuthorization("Bearer " + token);
        }
        public static KeyValuePair<string, string> PrepareBasicAuthorization(string authBasicUsername, string authBasicPassword)
        {
            // If either credential is null, the header value is just "Basic " with nothing after
            // it.
            var basicAuth = authBasicUsername != null && authBasicPassword != null ? Convert.ToBase64String(Encoding.ASCII.GetBytes($"{authBasicUsername}:{authBasicPassword}")) : null;
            return PrepareAuthorization("Basic " + basicAuth);
        }

        
        /// <summary>
        /// Because this is a static field, its timestamp is taken once when the class is
        /// initialized, not on each read.
        /// </summary>
        public static string WCF_Ping_LastResult = $"{ClockHelper.Clock:g} - wcfping pending...";
        
    }


}
