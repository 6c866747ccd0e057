/*
 * A local number that was not accepted, with its short code and a free-text Reason.
 * UploadLocalNumbersAsync replies with a list of these.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class FailedLocalNumberData
{
    [DataMember(Order = 1)]
    public string Number { get; set; }

    [DataMember(Order = 2)]
    public string ShortCode { get; set; }

    [DataMember(Order = 3)]
    public string Reason { get; set; }
}
