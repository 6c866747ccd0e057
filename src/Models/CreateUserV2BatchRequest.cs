/*
 * Carries CSV content as raw bytes; a new instance starts with an empty array rather than null.
 */
using System;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserV2BatchRequest
{
    [DataMember(Order = 1)]
    public byte[] CsvData { get; set; } = Array.Empty<byte>();
}
