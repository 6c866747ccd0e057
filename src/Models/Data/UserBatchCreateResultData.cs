/*
 * Holds the result of a batch user creation: a count of created users, plus the failed rows and
 * the ignored rows. Both kinds of row use the same type, which carries the row number, name, email
 * and reason.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.Data;

[DataContract]
public class CreateUserV2BatchResult
{
    [DataMember(Order = 1)]
    public int CreatedCount { get; set; }

    [DataMember(Order = 2)]
    public List<CreateUserV2BatchFailedRow> FailedRows { get; set; } = new();

    [DataMember(Order = 3)]
    public List<CreateUserV2BatchFailedRow> IgnoredRows { get; set; } = new();
}

[DataContract]
public class CreateUserV2BatchFailedRow
{
    [DataMember(Order = 1)]
    public int RowNumber { get; set; }

    [DataMember(Order = 2)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string Email { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string Reason { get; set; } = string.Empty;
}
