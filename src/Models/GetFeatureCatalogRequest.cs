/*
 * Empty data contract: a feature catalog request carries no inputs.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetFeatureCatalogRequest
{
}
