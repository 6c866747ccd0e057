using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsDataModel;

/// <summary>
/// One row of the local numbers CSV, read by CsvPhoneNumberMapping.
/// </summary>
[DataContract]
public class LocalNumberData
{
    [DataMember(Order = 1)]
    public string ShortCode { get; set; }

    [DataMember(Order = 2)]
    public string City { get; set; }

    [DataMember(Order = 3)]
    public string PostalCode { get; set; }

    [DataMember(Order = 4)]
    public string Number { get; set; }
}
