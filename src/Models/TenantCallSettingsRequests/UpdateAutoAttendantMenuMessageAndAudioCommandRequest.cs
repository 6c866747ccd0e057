/*
 * Carries auto attendant menu audio as bytes. The id, message and file name travel under the
 * header names defined here.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateAutoAttendantMenuMessageAndAudioCommandRequest
{
    /// <summary>
    /// A const is not a data member, so these header names are never serialized with the body.
    /// </summary>
    public const string IdHeader = "X-Id";
    public const string MessageHeader = "X-Message";
    public const string FileNameHeader = "X-FileName";

    /// <summary>
    /// Defaults to an empty array, so Audio is not null unless set to null.
    /// </summary>
    [DataMember(Order = 1)] public byte[] Audio { get; set; } = [];
}
