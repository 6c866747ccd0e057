/*
 * Carries local numbers as parsed LocalNumberData items, so the list is sent as data rather than
 * as a file.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.TenantCallSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]

public class UploadLocalNumbersCommandRequest
{
    [DataMember(Order = 1)]
    public List<LocalNumberData> Numbers { get; set; }
}
