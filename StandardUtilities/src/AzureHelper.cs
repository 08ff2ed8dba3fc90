/*
 * Wraps Azure Storage clients to upload files to a file share and to write, read, check and share
 * blobs. Each call that talks to storage builds its own clients from the connection string, so no
 * state is kept between calls. The methods with try blocks log exceptions through TraceHelper and
 * return false, null or an RR, while the blob upload, download and exists helpers let exceptions
 * reach the caller. BlobShare_SendDataWithHashAsync combines those helpers to skip an upload when
 * a stored hash matches the data.
 */
using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Azure.Storage.Files.Shares.Models;
using Azure.Storage.Files.Shares;
using Azure.Storage.Sas;
using StandardPure;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace StandardUtilities
{
    public class AzureHelper
    {
        public static bool FileShare_SendFile(string connString, string shareName, string localFilePath, string remoteFileName, params string[] remoteDirectoryNames)
        {
            try
            {
                // Every string must be non-empty, at least one directory name is required and the
                // local file must exist; otherwise false is returned without contacting the share.
                if (StrHelper.IsNOE(connString) || StrHelper.IsNOE(shareName) || StrHelper.IsNOE(remoteFileName) || remoteDirectoryNames.IsNOE() || StrHelper.IsNOE(localFilePath) || !File.Exists(localFilePath)) return false;

                var fileShareClient = new ShareClient(connString, shareName);
                // ref: https://github.com/Azure-Samples/storage-file-dotnet-getting-started/blob/master/WindowsAzure.Storage/StorageTest/StorageTest.cs
                var _shareDirectory = fileShareClient.GetDirectoryClient(remoteDirectoryNames.First());
                // Each level is created before descending into it, so {"a", "b"} ensures a and
                // then a/b, and the file goes into the last directory.
                _shareDirectory.CreateIfNotExists();
                for (int i = 1; i < remoteDirectoryNames.Length; i++)
                {
                    var remoteDirectoryName = remoteDirectoryNames[i];
                    _shareDirectory = _shareDirectory.GetSubdirectoryClient(remoteDirectoryName);
                    _shareDirectory.CreateIfNotExists();
                }

                var fileClient = _shareDirectory.GetFileClient(remoteFileName);
                using (var stream = File.OpenRead(localFilePath))
                {
                    fileClient.Create(maxSize: stream.Length);
                    fileClient.Upload(stream);
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AzureHelper));
                return false;
            }
        }


        // ref: https://www.c-sharpcorner.com/article/storing-files-in-azure-blob-storage-with-asp-net-mvc/
        public static async Task<RR> BlobShare_SendDataWithHashAsync(string connString, string containerName, byte[] localData, string remoteFilePath, string remoteHashPath)
        {
            try
            {
                // An empty argument returns an RR built with "Invalid input" before any remote
                // call is made.
                if (StrHelper.IsNOE(connString) || StrHelper.IsNOE(containerName) || localData.IsNOE() || StrHelper.IsNOE(remoteFilePath) || StrHelper.IsNOE(remoteHashPath)) return new RR("Invalid input", true);

                // The stored hash is null when the hash blob does not exist, so it differs from
                // the computed local hash and forces an upload.
                var remoteDataHash = await BlobShare_DownloadHashStringAsync(connString, containerName, remoteHashPath);
                var localDataHash = HashHelper.SHA256Hash(localData);

                // Uploads when the data blob is missing or its stored hash differs. Data is
                // written before its hash, so a failure at either step leaves a mismatch that
                // makes the next call upload again.
                if (!await BlobShare_ExistsAsync(connString, containerName, remoteFilePath) || remoteDataHash != localDataHash)
                {
                    await BlobShare_UploadDataAsync(connString, containerName, localData, remoteFilePath, true);
                    await BlobShare_UploadDataAsync(connString, containerName, Encoding.ASCII.GetBytes(localDataHash), remoteHashPath, true);
                    // A completed upload returns null, unlike the other outcomes.
                    return null;
                }

                // Reached only when the blob exists and its stored hash matches, so nothing is
                // sent.
                return new RR("Already exists", false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AzureHelper));
                return new RR(ex);
            }
        }

        /// <summary>
        /// The bool goes to UploadAsync's overwrite argument, so with the default false, uploading
        /// to an existing blob path throws. Neither upload overload catches exceptions, so failures
        /// reach the caller.
        /// </summary>
        public static async Task BlobShare_UploadDataAsync(string connString, string containerName, byte[] localData, string remoteFilePath, bool removeFileOverwrite = false)
        {
            using (var ms = new MemoryStream(localData))
            {
                var blobClient = new BlobClient(connString, containerName, remoteFilePath);
                await blobClient.UploadAsync(ms, removeFileOverwrite);
            }
        }

        /// <summary>
        /// Passing a content type selects this overload. Options without access conditions let the
        /// upload replace an existing blob.
        /// </summary>
        public static async Task BlobShare_UploadDataAsync(string connString, string containerName, byte[] localData, string remoteFilePath, string contentType)
        {
            using (var ms = new MemoryStream(localData))
            {
                var blobClient = new BlobClient(connString, containerName, remoteFilePath);
                await blobClient.UploadAsync(ms, new BlobUploadOptions
                {
                    HttpHeaders = new BlobHttpHeaders
                    {
                        ContentType = contentType
                    }
                });
            }
        }

        public static async Task<byte[]> BlobShare_DownloadBytesAsync(string connString, string containerName, string remoteFilePath)
        {
            var blobClient = new BlobClient(connString, containerName, remoteFilePath);
            // DownloadAsync throws when the blob does not exist, which is why the hash reader
            // checks for existence first.
            var response = await blobClient.DownloadAsync();
            return response.Value.Content.ReadFully();
        }

        public static async Task<string> BlobShare_DownloadHashStringAsync(string connString, string containerName, string remoteHashPath)
        {
            if (!await BlobShare_ExistsAsync(connString, containerName, remoteHashPath)) return null;
            var resBytes = await BlobShare_DownloadBytesAsync(connString, containerName, remoteHashPath);
            return Encoding.ASCII.GetString(resBytes);
        }

        public static async Task<bool> BlobShare_ExistsAsync(string connString, string containerName, string remoteFilePath)
        {
            var blobClient = new BlobClient(connString, containerName, remoteFilePath);
            var response = await blobClient.ExistsAsync();
            return response.Value;
        }

        public static async Task<RR> BlobShare_CreateContainerAsync(string connString, string containerName, bool isPublic = true)
        {
            try
            {
                var blobServiceClient = new BlobContainerClient(connString, containerName);
                // With isPublic, which is the default, blobs become readable anonymously by URL
                // while container listing stays private; otherwise no anonymous access is allowed.
                var res = await blobServiceClient.CreateIfNotExistsAsync(isPublic ? PublicAccessType.Blob : PublicAccessType.None);
                return new RR(null, false, res);
            }
            catch(Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AzureHelper));
                return new RR(ex);
            }
        }

        public static string BlobShare_TryGetReadSasUrl(string connString, string containerName, string blobPath, int ttlMinutes)
        {
            try
            {
                if (StrHelper.IsNOE(connString) || StrHelper.IsNOE(containerName) || StrHelper.IsNOE(blobPath)) return null;

                BlobClient blobClient = new BlobClient(connString, containerName, blobPath);
                // A SAS can only be signed when the client holds the account key, as it does for a
                // connection string that includes AccountKey; otherwise null is returned.
                if (!blobClient.CanGenerateSasUri) return null;

                var sasBuilder = new BlobSasBuilder()
                {
                    BlobContainerName = containerName,
                    BlobName = blobPath,
                    Resource = "b",
                    StartsOn = DateTimeOffset.UtcNow.AddMinutes(-5),
                    ExpiresOn = DateTimeOffset.UtcNow.AddMinutes(ttlMinutes > 0 ? ttlMinutes : 60)
                };
                sasBuilder.SetPermissions(BlobSasPermissions.Read);

                return blobClient.GenerateSasUri(sasBuilder).ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AzureHelper));
                return null;
            }
        }

        public static string BlobShare_ParseUrl(string connString, string containerName)
        {
            try
            {
                if (StrHelper.IsNOE(connString) || StrHelper.IsNOE(containerName)) return null;

                var client = new BlobContainerClient(connString, containerName);
                // The URL is rebuilt from scheme, host and path only, so any query string in the
                // client's URI is dropped.
                return client.Uri.Scheme + "://" + client.Uri.Host + client.Uri.LocalPath;
            }
            catch(Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AzureHelper));
                return null;
            }
        }

        public static string BlobShare_PrepareContainerName(string containerName)
        {
            // ref: https://docs.microsoft.com/en-us/dotnet/api/azure.storage.blobs.blobcontainerclient.blobcontainerclient?view=azure-dotnet#remarks
            if (StrHelper.IsNOE(containerName)) return null;
            // Azure container names must be 3 to 63 lowercase letters, digits or hyphens. The
            // length cap is applied before padding, and PadLeft fills a short name with leading
            // zeros, e.g. "ab" becomes "0ab".
            return StrHelper.RemoveNonAlphanumeric(containerName).ToLowerInvariant().Truncate(63).PadLeft(3, '0');
        }

        public static string BlobShare_PrepareBlobName(string blobName)
        {
            // ref: https://docs.microsoft.com/en-us/dotnet/api/azure.storage.blobs.blobclient.blobclient?view=azure-dotnet#remarks
            if (StrHelper.IsNOE(blobName)) return null;
            // Spaces that the filter keeps become underscores, e.g. "my file.txt" gives
            // "my_file.txt", and the result is cut to 1024 characters, the blob name length limit.
            return StrHelper.RemoveNonAlphanumeric(blobName, ' ', '.', '/', '_', '-').Replace(' ', '_').Truncate(1024);
        }
    }
}
