using System.Text;

namespace CYVITIX.Uam.Contract.Helpers;

public static class HeaderValueExtensions
{
    /// <summary>
    /// Makes a value safe to send as a gRPC header: accents are dropped from letters, line breaks
    /// and tabs become spaces, and any other character outside printable ASCII is left out.
    /// </summary>
    public static string CleanHeader(this string value)
    {
        var builder = new StringBuilder(value.Length);
        foreach (char c in value.Normalize(NormalizationForm.FormD))
        {
            if (c is '\r' or '\n' or '\t')
            {
                builder.Append(' ');
            }
            else if (c >= ' ' && c <= '~')
            {
                builder.Append(c);
            }
        }
        return builder.ToString().Trim();
    }
}
