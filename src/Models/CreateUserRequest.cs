/*
 * Holds a user's first and last name, an email, a provider and that provider's user id. Only
 * LastName is declared nullable, and no member has a default value.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserRequest
{
    [DataMember(Order = 1)]
    public string FirstName { get; set; }

    [DataMember(Order = 2)]
    public string? LastName { get; set; }

    [DataMember(Order = 3)]
    public string Email { get; set; }

    [DataMember(Order = 4)]
    public string Provider { get; set; }

    [DataMember(Order = 5)]
    public string ProviderUserId { get; set; }
}
