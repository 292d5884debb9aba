/*
 * Stores user accounts as one JSON file per username under the app's persistent data folder and
 * checks logins against them. Register uses Load to reject an existing name, then Save, which
 * replaces the plain password with a salted PBKDF2 string before writing. Login uses Load, then
 * PasswordMatches, which re-derives the hash with the stored salt and compares. Setup must create
 * the Users folder before any Save, because File.WriteAllText does not create missing directories.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class AuthentificationController
{
    private const string HashPrefix = "$pbkdf2$";

    /// <summary>
    /// The username goes into the file name unchanged, so each distinct username maps to exactly
    /// one file.
    /// </summary>
    private static string GetSavePath(string username)
    {
        return UnityEngine.Application.persistentDataPath + "/Ressources/Users/" + username + ".dat";
    }

    private static bool Save(Userdata userdata)
    {
        if (IsValid(userdata))
        {
            // A fresh 16-byte salt is drawn on every save, and the hash string overwrites the
            // caller's object in place, so after Register the returned Userdata carries the hash,
            // not the typed password.
            userdata.password = HashPassword(userdata.password, RandomNumberGenerator.GetBytes(16));
            string json = UnityEngine.JsonUtility.ToJson(userdata);
            // WriteAllText replaces any existing file for this username.
            File.WriteAllText(GetSavePath(userdata.username), json);
            return true;
        }
        UnityEngine.Debug.LogError("Check for saving userdata failed!");
        return false;
    }

    private static bool Load(string username, string password, out Userdata userdata)
    {
        userdata = null;
        // Success only means the file exists; the password argument plays no part here, and the
        // check happens in PasswordMatches.
        if (File.Exists(GetSavePath(username)))
        {
            string json = File.ReadAllText(GetSavePath(username));
            userdata = UnityEngine.JsonUtility.FromJson<Userdata>(json);
            return true;
        }
        UnityEngine.Debug.Log("Userdata does not exist!");
        return false;
    }

    private static string HashPassword(string password, byte[] salt)
    {
        byte[] hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32);
        // Produces "$pbkdf2$" + base64 salt + "$" + base64 32-byte hash; PasswordMatches relies on
        // this layout to recover the salt.
        return HashPrefix + Convert.ToBase64String(salt) + "$" + Convert.ToBase64String(hash);
    }

    private static bool PasswordMatches(string stored, string password)
    {
        if (!stored.StartsWith(HashPrefix))
        {
            return stored == password; // saved before passwords were hashed
        }
        // After the prefix is cut off, the text before the first '$' is the base64 salt, because
        // base64 never contains '$'.
        byte[] salt = Convert.FromBase64String(stored.Substring(HashPrefix.Length).Split('$')[0]);
        // The whole stored string is compared with a freshly built one in constant time;
        // FixedTimeEquals returns false when the lengths differ.
        return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(stored), Encoding.UTF8.GetBytes(HashPassword(password, salt)));
    }

    private static bool IsValid(Userdata userdata)
    {
        // Rejects only empty strings; any other value passes.
        return userdata.username != string.Empty && userdata.password != string.Empty;
    }

    public static void Setup()
    {
        DirectoryInfo dir = new DirectoryInfo(UnityEngine.Application.persistentDataPath + "/Ressources/Users");
        if (!dir.Exists)
        {
            dir.Create();
        }
    }

    public static bool Login(string username, string password, out Userdata userdata)
    {
        if (Load(username, password, out userdata) && userdata != null && PasswordMatches(userdata.password, password))
        {
            return true;
        }
        userdata = null;
        return false;
    }

    public static bool Register(string username, string password, out Userdata userdata)
    {
        // A true result means the name is already taken, so registration fails without touching
        // the file.
        if (Load(username, password, out userdata))
        {
            return false;
        }
        userdata = new Userdata();
        userdata.username = username;
        userdata.password = password;
        if (Save(userdata))
        {
            return true;
        }
        return false;
    }
}
