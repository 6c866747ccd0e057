/*
 * Binds an uploaded form file of users as an ASP.NET Core IFormFile.
 */
using System.Runtime.Serialization;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserV2BatchFormRequest
{
    [DataMember(Order = 1)]
    public IFormFile Users { get; set; }
}
