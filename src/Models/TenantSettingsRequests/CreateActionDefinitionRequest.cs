/*
 * Wraps a list of action definition payloads so that several definitions can be created in one
 * request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class CreateActionDefinitionRequest
{
    [DataMember(Order = 1)]
    public List<ActionDefinitionReqData> ActionDefinitions { get; set; }
}
