// Stand-in for the Easy Save 2 package: each key is one file under the user's application-data
// folder; a path "key?encrypt=true&password=P" encrypts it with P (AES-GCM), so a wrong password
// does not load it.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public static class ES2
{
    public static bool Exists(string key) { return File.Exists(FileOf(key)); }
    public static void Delete(string key) { File.Delete(FileOf(key)); }

    public static void Save<T>(T value, string path)
    {
        string password = Password(path);
        byte[] data = Encoding.UTF8.GetBytes(Convert.ToString(value));
        if (password != null)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16), nonce = RandomNumberGenerator.GetBytes(12), tag = new byte[16];
            byte[] cipher = new byte[data.Length];
            using (var aes = new AesGcm(Key(password, salt), 16)) aes.Encrypt(nonce, data, cipher, tag);
            data = salt.Concat(nonce).Concat(tag).Concat(cipher).ToArray();
        }
        Directory.CreateDirectory(Path.GetDirectoryName(FileOf(path)));
        File.WriteAllBytes(FileOf(path), data);
    }

    public static T Load<T>(string path)
    {
        string password = Password(path);
        byte[] data = File.ReadAllBytes(FileOf(path));
        if (password != null)
        {
            byte[] plain = new byte[data.Length - 44];
            using (var aes = new AesGcm(Key(password, data[..16]), 16)) aes.Decrypt(data[16..28], data[44..], data[28..44], plain);
            data = plain;
        }
        return (T)Convert.ChangeType(Encoding.UTF8.GetString(data), typeof(T));
    }

    static string FileOf(string path)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ES2", path.Split('?')[0]);
    }

    /// <summary>The password when the path asks for encryption, else null.</summary>
    static string Password(string path)
    {
        var query = path.Contains('?') ? path.Substring(path.IndexOf('?') + 1).Split('&') : new string[0];
        var pairs = query.Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        return pairs.TryGetValue("encrypt", out var e) && e == "true" ? (pairs.TryGetValue("password", out var pw) ? pw : "") : null;
    }

    static byte[] Key(string password, byte[] salt)
    {
        return Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
    }
}
