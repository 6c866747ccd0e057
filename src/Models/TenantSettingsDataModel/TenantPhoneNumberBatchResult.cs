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
    /// This class starts Order at 0, while the others start at 1.
    /// </summary>
    [DataMember(Order = 0)]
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
