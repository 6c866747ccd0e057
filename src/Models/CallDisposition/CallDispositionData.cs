/*
 * Wire messages for call dispositions. CallDispositionData is one stored entry, and the four
 * request types carry adding, updating, reordering and deleting one. Each DataMember Order is the
 * field number protobuf-net writes, so changing or reusing a number breaks messages exchanged with
 * peers built on the old numbers.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.CallDisposition;

[DataContract]
public class CallDispositionData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string Name { get; set; }

    [DataMember(Order = 4)]
    public string Description { get; set; }

    [DataMember(Order = 5)]
    public int Position { get; set; }
}

/// <summary>
/// Carries only Name and Description. Unlike CallDispositionData, it has no Id, TenantCode or
/// Position, so the caller does not supply those values in this message.
/// </summary>
[DataContract]
public class AddCallDispositionRequest
{
    [DataMember(Order = 1)]
    public string Name { get; set; }

    [DataMember(Order = 2)]
    public string Description { get; set; }
}

[DataContract]
public class UpdateCallDispositionRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string Name { get; set; }

    [DataMember(Order = 3)]
    public string Description { get; set; }
}

[DataContract]
public class ChangeCallDispositionOrderRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public int Position { get; set; }
}

[DataContract]
public class DeleteCallDispositionRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }
}
