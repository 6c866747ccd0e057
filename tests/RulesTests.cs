/*
 * Checks the voicemail upload rules directly, without the API host: byte-payload validation and
 * file-name resolution.
 */
using CYVITIX.Uam.Contract.Helpers;
using CYVITIX.Uam.Contract.Validation;
using Xunit;

namespace Uam.Tests;

public class RulesTests
{
    /// <summary>
    /// An empty payload passes even with an .exe name, and an oversized .txt reports its size, so
    /// size is judged before the name.
    /// </summary>
    [Theory]
    [InlineData(0, "greeting.exe", null)]
    [InlineData(10, "greeting.WAV", null)]
    [InlineData(10, "greeting.txt", "Use a supported format")]
    [InlineData(10, "greeting", "Use a supported format")]
    [InlineData(VoicemailMediaConstraints.MaxFileSizeBytes + 1, "greeting.txt", "may not be larger than 5 MB")]
    public void VoicemailBytePayload_IsCheckedForSizeBeforeName(int length, string name, string expected)
    {
        string message = VoicemailMediaConstraints.GetBytePayloadErrorMessage(name, length);
        if (expected == null)
        {
            Assert.Null(message);
        }
        else
        {
            Assert.Contains(expected, message);
        }
    }

    /// <summary>
    /// The first non-blank of form, part and header wins, ".mp3" is added when there is no
    /// extension, and all blank gives the default name.
    /// </summary>
    [Theory]
    [InlineData(" ", "part.wav", "header.mp3", "part.wav")]
    [InlineData("greeting", null, null, "greeting.mp3")]
    [InlineData(null, " ", null, "voicemail.mp3")]
    public void VoicemailFileName_TakesFirstNonEmptyAndAddsExtension(string form, string part, string header, string expected)
    {
        Assert.Equal(expected, VoicemailFileNameHelper.ResolveForUpload(form, part, header));
    }
}
