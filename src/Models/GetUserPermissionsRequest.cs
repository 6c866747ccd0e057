using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

/// <summary>
/// An empty data contract: this request message carries no fields at all.
/// </summary>
[DataContract]
public class GetUserPermissionsRequest
{
}
