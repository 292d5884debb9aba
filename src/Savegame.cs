/*
 * Stores and loads Save objects as binary files under the persistent data path, one file per save
 * name. Save writes only if CheckData passes. Load reads through SaveBinder, which permits only
 * the listed types. Setup creates the folder that both of them need.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

public static class Savegame 
{
    private sealed class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Array types are unwrapped to their element type before the check, so GameFieldObject[,]
        /// is accepted through GameFieldObject.
        /// </summary>
        private static readonly Type[] allowedTypes =
        {
            typeof(Save),
            typeof(GameFieldObject),
            typeof(ConstGrounds.Ground),
            typeof(ConstObjects.Object),
            typeof(string),
            typeof(int)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and the check below turns
            // that into a SerializationException, the same as for any type outside the list.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type checkedType = type;
            while (checkedType != null && checkedType.IsArray)
            {
                checkedType = checkedType.GetElementType();
            }

            if (checkedType == null || Array.IndexOf(allowedTypes, checkedType) < 0)
            {
                throw new SerializationException("Type not allowed in savegame: " + typeName);
            }
            return type;
        }
    }

    private static bool CheckData(Save save) 
    {
        // A value of -1 in time or any amount fails the check, as do a missing map and an empty
        // name.
        bool allDataCorrect = save.gameField != null;
        allDataCorrect = allDataCorrect && save.saveGameName != string.Empty;
        allDataCorrect = allDataCorrect && save.time != -1;

        allDataCorrect = allDataCorrect && save.amountGold != -1;
        allDataCorrect = allDataCorrect && save.amountWood != -1;
        allDataCorrect = allDataCorrect && save.amountFood != -1;
        allDataCorrect = allDataCorrect && save.amountCrystal != -1;

        return allDataCorrect;
    }

    private static string GetSavePath(string saveGameName) 
    {
        return Application.persistentDataPath + "/Ressources/Savegames/" + saveGameName + ".dat";
    }

    public static void Save(Save save) 
    {
        if (CheckData(save))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create overwrites an existing save with the same name and throws if the folder
            // from Setup is missing.
            FileStream file = File.Create(GetSavePath(save.saveGameName));
            bf.Serialize(file, save);
            file.Close();
        }
        else 
        {
            Debug.LogError("Check for saving game failed!");
        }
    }

    public static Save Load(string saveGameName) 
    {
        // Stays null, and an error is logged, when no file exists for the name.
        Save save = null;
        if (File.Exists(GetSavePath(saveGameName)))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            using (FileStream file = File.Open(GetSavePath(saveGameName), FileMode.Open))
            {
                save = (Save)bf.Deserialize(file);
            }
        }
        else 
        {
            Debug.LogError("Savegame does not exist!");
        }
        return save;
    }

    public static void Setup() 
    {
        //Check if rootdirectory exist. If not: create it
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/Ressources/Savegames");
        if (!dir.Exists)
        {
            dir.Create();
        }
    }
}
