using System.IO;

public static class AuthentificationController
{
    private static string GetSavePath(string username)
    {
        return UnityEngine.Application.persistentDataPath + "/Ressources/Users/" + username + ".dat";
    }

    private static bool Save(Userdata userdata)
    {
        if (IsValid(userdata))
        {
            string json = UnityEngine.JsonUtility.ToJson(userdata);
            File.WriteAllText(GetSavePath(userdata.username), json);
            return true;
        }
        UnityEngine.Debug.LogError("Check for saving userdata failed!");
        return false;
    }

    private static bool Load(string username, string password, out Userdata userdata)
    {
        userdata = null;
        if (File.Exists(GetSavePath(username)))
        {
            string json = File.ReadAllText(GetSavePath(username));
            userdata = UnityEngine.JsonUtility.FromJson<Userdata>(json);
            return true;
        }
        UnityEngine.Debug.Log("Userdata does not exist!");
        return false;
    }

    private static bool IsValid(Userdata userdata)
    {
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
        if (Load(username, password, out userdata) && userdata != null && userdata.password == password)
        {
            return true;
        }
        userdata = null;
        return false;
    }

    public static bool Register(string username, string password, out Userdata userdata)
    {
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
