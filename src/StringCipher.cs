/*
 * The cipher of the save files (savedata.dat, prefs.dat): AES-256 in CBC mode, with the key drawn
 * from a pass phrase through PBKDF2 over a random salt. A ciphertext is base64 of salt (16 bytes),
 * IV (16 bytes) and the encrypted UTF-8 text. Save writes an object as JSON, ciphered unless the
 * build keeps saves readable (STEAM_BUILD, as the reader does).
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

public static class StringCipher
{
    public const string SaveDataEncryptionKey = "k7Qe2Vt9Lm4Rz8Wp3Hs6Yd1Nc5Bf0Gx";

    const int SaltSize = 16;
    const int Iterations = 10000;

    static byte[] DeriveKey(string passPhrase, byte[] salt) => Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, Iterations, HashAlgorithmName.SHA256, 32);

    public static string Encrypt(string plainText, string passPhrase)
    {
        byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
        using Aes aes = Aes.Create();
        aes.Key = DeriveKey(passPhrase, salt);
        aes.GenerateIV();
        byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
        byte[] all = new byte[SaltSize + aes.IV.Length + cipher.Length];
        salt.CopyTo(all, 0);
        aes.IV.CopyTo(all, SaltSize);
        cipher.CopyTo(all, SaltSize + aes.IV.Length);
        return Convert.ToBase64String(all);
    }

    public static string Decrypt(string cipherText, string passPhrase)
    {
        byte[] all = Convert.FromBase64String(cipherText);
        byte[] salt = new byte[SaltSize];
        byte[] iv = new byte[16];
        Array.Copy(all, 0, salt, 0, SaltSize);
        Array.Copy(all, SaltSize, iv, 0, iv.Length);
        using Aes aes = Aes.Create();
        aes.Key = DeriveKey(passPhrase, salt);
        byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, SaltSize + iv.Length, all.Length - SaltSize - iv.Length), iv);
        return Encoding.UTF8.GetString(plain);
    }

    public static void Save(object data, string path)
    {
        string json = JsonConvert.SerializeObject(data, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
#if !STEAM_BUILD
        json = Encrypt(json, SaveDataEncryptionKey);
#endif
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, json);
    }
}
