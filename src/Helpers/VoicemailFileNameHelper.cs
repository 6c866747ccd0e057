namespace CYVITIX.Uam.Contract.Helpers;

/// <summary>
/// Voicemail upload filename rules: default to voicemail.mp3 when the client does not send a real name.
/// </summary>
public static class VoicemailFileNameHelper
{
    private const string DefaultFileName = "voicemail.mp3";
    private const string DefaultExtension = ".mp3";

    /// <summary>
    /// Resolves the voicemail audio filename for uploads.
    /// </summary>
    /// <param name="fromForm">Text field value from multipart form.</param>
    /// <param name="fromFormFilePart">Filename from the audio file part, if any.</param>
    /// <param name="fromHeader">Filename from the request header, if any.</param>
    /// <returns>A non-empty filename; falls back to voicemail.mp3 when all sources are blank.</returns>
    public static string ResolveForUpload(string? fromForm, string? fromFormFilePart, string? fromHeader)
    {
        // Sources are tried in order form field, file part name, header; the first with text after
        // trimming wins, even if a later one looks better.
        string? trimmed = FirstNonEmptyTrimmed(fromForm, fromFormFilePart, fromHeader);
        if (trimmed is null || trimmed.Length == 0) {
            return DefaultFileName;
        }

        // "greeting" becomes "greeting.mp3", while "greeting.wav" is kept as is; the extension is
        // not checked against the allowed list here.
        if (string.IsNullOrEmpty(Path.GetExtension(trimmed))) {
            return trimmed + DefaultExtension;
        }

        return trimmed;
    }

    /// <summary>
    /// Blank or whitespace-only values are skipped, so the result is either null or a non-empty
    /// trimmed string.
    /// </summary>
    private static string? FirstNonEmptyTrimmed(params string?[] values)
    {
        foreach (string? value in values) {
            if (value == null) {
                continue;
            }

            string trimmed = value.Trim();
            if (trimmed.Length > 0) {
                return trimmed;
            }
        }

        return null;
    }
}
