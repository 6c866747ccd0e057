/*
 * Binds an uploaded CSV file of local numbers from an ASP.NET Core form.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UploadLocalNumbersRequest
{
    [DataMember(Order = 1)]
    public IFormFile CsvFile { get; set; }
}
