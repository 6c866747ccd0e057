/*
 * Wraps a single UserBasicData. One constructor sets UserInfo directly; the parameterless one
 * leaves it null for code that assigns it afterwards.
 */
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserByAdminRequest
{
    public CreateUserByAdminRequest(UserBasicData userInfo)
    {
        UserInfo = userInfo;
    }

    public CreateUserByAdminRequest()
    {
    }

    [DataMember(Order = 1)]
    public UserBasicData UserInfo { get; set; }
}
