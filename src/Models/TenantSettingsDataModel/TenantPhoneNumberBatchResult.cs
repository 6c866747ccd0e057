using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

/// <summary>
/// Counts for one batch import. Nothing here forces TotalNumbersAttempted to equal the sum of the
/// other counts.
/// </summary>
[DataContract]
public class TenantPhoneNumberBatchResult
{
    /// <summary>
    /// Field numbers start at 1, so this count takes the next unused number, 5.
    /// </summary>
    [DataMember(Order = 5)]
    public int SuccessfullyInsertedCount { get; set; }

    [DataMember(Order = 1)]
    public int IgnoredInvalidFormatCount { get; set; }

    [DataMember(Order = 2)]
    public int IgnoredAlreadyExistingCount { get; set; }

    [DataMember(Order = 3)]
    public int TotalNumbersAttempted { get; set; }

    [DataMember(Order = 4)]
    public int IgnoredNotImportableCount { get; set; }
}
