using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Helpers;

/// <summary>
/// Audio file size limit and extension allow-list.
/// Holds audio file helper methods for validation.
/// </summary>
public static class TenantCallAudioFileHelper
{
    /// <summary>
    /// Maximum file size in bytes (10 MB).
    /// </summary>
    private const long MaxFileSizeBytes = 10 * 1024 * 1024; // 10 MB

    /// <summary>
    /// Allowed audio file extensions.
    /// </summary>
    private static readonly string[] AllowedExtensions = { ".mp3", ".wav", ".m4a", ".aac" };

    /// <summary>
    /// Reads and validates an audio file provided by the client.
    /// </summary>
    /// <param name="audioFile">The audio file from HTTP request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A tuple containing the file bytes and resolved filename.</returns>
    /// <exception cref="InvalidOperationException">If file is empty, too large, or has unsupported format.</exception>
    public static async Task<(byte[] FileBytes, string FileName)> ReadAndValidateAsync(IFormFile audioFile, CancellationToken cancellationToken = default)
    {
        // Validate file size
        if (audioFile.Length <= 0)
            throw new InvalidOperationException("Audio file is empty.");

        // The limit is 10 * 1024 * 1024 = 10,485,760 bytes; the message divides by 1024 twice with
        // integer division, so a 10.5 MB file reports 10 MB.
        if (audioFile.Length > MaxFileSizeBytes)
            throw new InvalidOperationException($"Audio file size ({audioFile.Length / 1024 / 1024} MB) exceeds maximum allowed size (10 MB).");

        // Validate file extension
        string extension = Path.GetExtension(audioFile.FileName).ToLowerInvariant();
        // The extension is lowered first, so ".MP3" passes; a name with no dot gives an empty
        // extension and is rejected.
        if (string.IsNullOrEmpty(extension) || !AllowedExtensions.Contains(extension))
            throw new InvalidOperationException($"Unsupported audio format: {extension}. Supported formats: {string.Join(", ", AllowedExtensions)}");

        // Read file bytes
        using var stream = audioFile.OpenReadStream();
        // The whole file is buffered in memory, which the 10 MB check above bounds.
        using var memoryStream = new MemoryStream();
        await stream.CopyToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
        var fileBytes = memoryStream.ToArray();

        // The name is returned as the client sent it; only its extension has been checked.
        return (fileBytes, audioFile.FileName);
    }
}
