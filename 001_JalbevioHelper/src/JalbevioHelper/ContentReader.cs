using System.Security.Cryptography;
using System.Text;

namespace JalbevioHelper;

/// <summary>
/// Turns the content into its text: AES under a key derived from this class's name, with an IV
/// derived from the key, so the same content always gives the same Base64 text.
/// </summary>
internal sealed class ContentReader
{
    private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes(typeof(ContentReader).FullName!));
    private static readonly byte[] InitializationVector = SHA256.HashData(Key)[..16];

    public string Read(Content content)
    {
        using Aes aes = Aes.Create();
        aes.Key = Key;
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(content.ToString()), InitializationVector));
    }
}
