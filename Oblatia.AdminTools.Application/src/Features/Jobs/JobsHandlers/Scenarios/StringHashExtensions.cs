/*
 * Returns the SHA-256 digest of a string's UTF-8 bytes as 64 lowercase hex characters, so equal
 * strings always give equal hashes.
 */
using System.Security.Cryptography;
using System.Text;


namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public static class StringHashExtensions
	{
		public static string ToSha256Hash(this string input)
		{
			using SHA256 sha256 = SHA256.Create();
			byte[] inputBytes = Encoding.UTF8.GetBytes(input);
			byte[] hashBytes = sha256.ComputeHash(inputBytes);

			return Convert.ToHexString(hashBytes).ToLowerInvariant();
		}
	}
}
