/*
 * Has no data members, so the request carries only its type.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class GetTenantCallSettingsRequest
{
}
