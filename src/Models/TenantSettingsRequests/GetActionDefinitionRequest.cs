/*
 * Holds an optional item count and a continuation token string for a query over action
 * definitions.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class GetActionDefinitionRequest
{
    [DataMember(Order = 1)]
    public int? RequestedItems { get; set; }

    [DataMember(Order = 2)]
    public string ContinuationToken { get; set; }
}
