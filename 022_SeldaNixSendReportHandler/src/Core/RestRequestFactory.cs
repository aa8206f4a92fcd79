/*
 * Reads the configured file in full at build time and attaches it as the body of a PUT request;
 * the request is given no resource path of its own.
 */
using System;
using System.IO;
using RestSharp;
using SeldaNix.SendReportHandler.DTOs;

namespace SeldaNix.SendReportHandler.Core
{
    /// <summary>
    /// Builds the PUT request that carries one file of Settings as its body: as text for
    /// "text/plain" files, as raw bytes of the file's content type otherwise.
    /// </summary>
    public class RestRequestFactory
    {
        private const string PlainTextContentType = "text/plain";

        public FileUploadSettings Settings { get; }

        public RestRequestFactory(FileUploadSettings settings)
        {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public RestRequestContentType GetRestRequestContentType()
        {
            // The match is trimmed and case-insensitive, so " Text/Plain " counts as plain text,
            // while a null or any other type does not.
            return string.Equals(Settings.ContentType?.Trim(), PlainTextContentType, StringComparison.OrdinalIgnoreCase)
                ? RestRequestContentType.PlainText
                : RestRequestContentType.Other;
        }

        public RestRequest Create(RestRequestContentType contentType)
        {
            var request = new RestRequest(Method.PUT);

            // The caller's argument decides the body form, not Settings: PlainText sends the file
            // as text even if Settings names another type.
            if (contentType == RestRequestContentType.PlainText)
            {
                request.AddParameter(PlainTextContentType, File.ReadAllText(Settings.FilePath), ParameterType.RequestBody);
            }
            else
            {
                // A missing or blank type is sent as application/octet-stream; file read errors
                // propagate to the caller.
                var type = string.IsNullOrWhiteSpace(Settings.ContentType) ? "application/octet-stream" : Settings.ContentType;
                request.AddParameter(type, File.ReadAllBytes(Settings.FilePath), ParameterType.RequestBody);
            }

            return request;
        }
    }
}
