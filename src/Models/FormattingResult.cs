/*
 * Holds a validity flag, a number and an optional email, without data-contract attributes.
 */
namespace CYVITIX.Uam.Contract.Models;

public class FormattingResult
{
    public bool IsValid { get; set; }
    public string Number { get; set; }
    public string? Email { get; set; }
}
