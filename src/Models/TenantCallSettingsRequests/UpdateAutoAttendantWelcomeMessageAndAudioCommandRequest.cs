/*
 * Carries auto attendant welcome audio as serialized bytes. The id, message and file name travel
 * separately under these header names.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateAutoAttendantWelcomeMessageAndAudioCommandRequest
{
    public const string IdHeader = "X-Id";
    public const string MessageHeader = "X-Message";
    public const string FileNameHeader = "X-FileName";

    [DataMember(Order = 1)] public byte[] Audio { get; set; } = [];
}
