using System.IO;
using System.Collections.Generic;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Validation;

/// <summary>
/// Canonical limits and extensions for voicemail audio (gRPC multipart and REST command binding).
/// </summary>
public static class VoicemailMediaConstraints
{
    /// <summary>
    /// 5 MB, i.e. 5 * 1024 * 1024 = 5,242,880 bytes; the error text divides back by 1 MiB to print
    /// "5".
    /// </summary>
    public const int MaxFileSizeBytes = 5 * 1024 * 1024;
    /// <summary>
    /// Not checked by any method in this class; callers must enforce duration themselves.
    /// </summary>
    public const int MaxDurationSeconds = 180;

    /// <summary>
    /// Entries are lower-case with a leading dot, because IsAllowedFileName compares them against a
    /// lower-cased Path.GetExtension result.
    /// </summary>
    public static IReadOnlyList<string> AllowedExtensions { get; } = new[] { ".mp3", ".wav", ".m4a", ".aac", ".ogg" };

    /// <summary>
    /// Validates a multipart audio part. When <paramref name="file"/> is null, returns null if
    /// <paramref name="isRequired"/> is false (field omitted) and an error message if true.
    /// </summary>
    public static string GetFilePartErrorMessage(IFormFile file, bool isRequired = false)
    {
        // Rules run in order: missing, empty, too large, then extension; the first failing rule's
        // message is returned.
        if (file is null)
        {
            return isRequired ? "A voicemail audio file is required." : null;
        }

        // An empty part is treated like an omitted one unless the field is required.
        if (file.Length <= 0)
        {
            return isRequired ? "The audio file is empty." : null;
        }

        if (file.Length > MaxFileSizeBytes)
        {
            // Example: a 7,340,032-byte file prints "received ~7.0 MB".
            return $"The audio file may not be larger than {MaxFileSizeBytes / (1024 * 1024)} MB (received ~{file.Length / 1048576.0:F1} MB).";
        }

        // A file with no name or no extension is rejected here even when its size is valid.
        if (!IsAllowedFileName(file.FileName))
        {
            return $"Use a supported format: {string.Join(", ", AllowedExtensions)}. Current file: {file.FileName ?? "unknown"}.";
        }

        return null;
    }

    /// <summary>Validates opaque bytes from the feature-flow command.</summary>
    public static string GetBytePayloadErrorMessage(string dataFileName, int byteLength)
    {
        // Zero or negative length means no audio was sent and is accepted, regardless of the file
        // name.
        if (byteLength <= 0)
        {
            return null;
        }

        if (byteLength > MaxFileSizeBytes)
        {
            return $"The audio file may not be larger than {MaxFileSizeBytes / (1024 * 1024)} MB (received ~{byteLength / 1048576.0:F1} MB).";
        }

        // The size check comes first, so an oversized payload reports size even if its name is
        // also wrong.
        if (!IsAllowedFileName(dataFileName))
        {
            return $"Use a supported format: {string.Join(", ", AllowedExtensions)}. Current file: {dataFileName ?? "unknown"}.";
        }

        return null;
    }

    /// <summary>
    /// Returns false for null, empty or extension-less names; "Greeting.MP3" passes because the
    /// extension is lower-cased before comparison.
    /// </summary>
    public static bool IsAllowedFileName(string fileName)
    {
        string ext = string.IsNullOrEmpty(fileName)
            ? null
            : Path.GetExtension(fileName).ToLowerInvariant();

        if (string.IsNullOrEmpty(ext))
        {
            return false;
        }

        for (int i = 0; i < AllowedExtensions.Count; i++)
        {
            if (AllowedExtensions[i] == ext)
            {
                return true;
            }
        }

        return false;
    }
}
