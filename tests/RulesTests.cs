using System.Text;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Helpers;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Validation;
using TinyCsvParser;
using Xunit;

namespace Uam.Tests;

public class RulesTests
{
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

    [Theory]
    [InlineData(" ", "part.wav", "header.mp3", "part.wav")]
    [InlineData("greeting", null, null, "greeting.mp3")]
    [InlineData(null, " ", null, "voicemail.mp3")]
    public void VoicemailFileName_TakesFirstNonEmptyAndAddsExtension(string form, string part, string header, string expected)
    {
        Assert.Equal(expected, VoicemailFileNameHelper.ResolveForUpload(form, part, header));
    }

    [Fact]
    public void CleanHeader_KeepsPrintableAscii()
    {
        Assert.Equal("Willkommen bei Muller  bitte warten", "Willkommen bei Müller\r\nbitte warten".CleanHeader());
    }

    [Fact]
    public void UserMapping_ReadsRowsAndFailsBadEnums()
    {
        const string csv = "first,last,email,license,role,phone,mobile,external\n" +
            "Ada,Lovelace,ada@example.test,Premium,admin,+4411,\"+44 22\",\n" +
            "Bob,Stone,bob@example.test,Gold,User,,,\n";
        var parser = new CsvParser<UserBasicData>(new CsvOptions(',', '"', '"', Encoding.UTF8, true), new UserMapping());

        var rows = parser.ReadFromString(csv).ToList();

        Assert.Equal(2, rows.Count);
        Assert.True(rows[0].IsSuccess);
        Assert.Equal(LicenseType.Premium, rows[0].Result.LicenseType);
        Assert.Equal(RoleType.Admin, rows[0].Result.RoleType);
        Assert.Equal("+44 22", rows[0].Result.MobileNumber);
        Assert.False(rows[1].IsSuccess);
    }
}
