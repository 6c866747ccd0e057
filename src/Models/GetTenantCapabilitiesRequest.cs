using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

// Request to the UAM service to get the capabilities for a given tenant
[DataContract]
public class GetTenantCapabilitiesRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;
}
