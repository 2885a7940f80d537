/*
 * String helpers that compute a SHA-256 hash and convert between UTF-8 text and Base64.
 */
using System;

namespace Oblatia.AdminTools.Core.Extensions;

using System;
using System.Security.Cryptography;
using System.Text;

public static class StringEncodingExtensions
{
    public static string ToSha256Hash(this string input)
    {
        using var sha = SHA256.Create();
        // There is no null guard here, unlike the Base64 methods, so a null input throws when it
        // is encoded.
        var bytes = Encoding.UTF8.GetBytes(input);
        var hash = sha.ComputeHash(bytes);

        // The result is always 64 lowercase hex characters, two for each of the 32 hash bytes.
        return Convert.ToHexString(hash).ToLowerInvariant();
    }
    
    public static string ToBase64(this string input)
    {
        // Null, empty or whitespace-only input comes back unchanged instead of being encoded.
        if (string.IsNullOrWhiteSpace(input))
            return input;

        var bytes = Encoding.UTF8.GetBytes(input);
        return Convert.ToBase64String(bytes);
    }
    
    public static string FromBase64(this string input)
    {
        // Only null or empty input short-circuits; any other input must be valid Base64, or
        // Convert.FromBase64String throws a FormatException.
        if (string.IsNullOrEmpty(input))
            return input;

        var bytes = Convert.FromBase64String(input);
        return Encoding.UTF8.GetString(bytes);
    }
}
