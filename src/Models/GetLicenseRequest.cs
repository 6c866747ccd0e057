/*
 * An empty data contract: this request message carries no fields at all.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetLicenseRequest
{
}
