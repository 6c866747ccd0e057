/*
 * Describes a new tenant for serialization: five strings that start empty on a new instance, six
 * nullable flags and three nullable integers. The Order values fix each member's position in the
 * serialized contract, so renumbering them changes the format peers expect.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateTenantRequest
{
    [DataMember(Order = 1)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Description { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string ApplicationUrl { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string SmsHeader { get; set; } = string.Empty;

    /// <summary>
    /// From here on every flag and integer is nullable, so null stays distinct from false or zero;
    /// what null means is left to the receiver.
    /// </summary>
    [DataMember(Order = 6)]
    public bool? UploadCallRecord { get; set; }

    [DataMember(Order = 7)]
    public bool? UploadUnAnsweredCallRecord { get; set; }

    [DataMember(Order = 8)]
    public bool? CreateActivityRecord { get; set; }

    [DataMember(Order = 9)]
    public bool? RecordAllCalls { get; set; }

    [DataMember(Order = 10)]
    public bool? TranscribeAllCalls { get; set; }

    [DataMember(Order = 11)]
    public bool? ProvideContactScheduleWithContact { get; set; }

    [DataMember(Order = 12)]
    public int? BookmarkLength { get; set; }

    [DataMember(Order = 13)]
    public int? VoicemailDialTimeoutInSeconds { get; set; }

    [DataMember(Order = 14)]
    public int? VoicemailCallRecordingDurationInSeconds { get; set; }
}
