/*
 * Wraps a list of ActionDefinitionData items so that several existing action definitions can be
 * updated in one request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateBulkActionDefinitionsRequest
{
    [DataMember(Order = 1)]
    public List<ActionDefinitionData> ActionDefinitions { get; set; }
}
