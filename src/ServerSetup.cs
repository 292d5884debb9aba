/*
 * On Start, creates the Ressources folder under the persistent data path, then runs the folder
 * setup of Savegame and AuthentificationController.
 */
using UnityEngine;
using System.IO;

public class ServerSetup : MonoBehaviour
{
    private void SetupRootdirectory() 
    {
        //Check if rootdirectory exist. If not: create it
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/Ressources/");
        if (!dir.Exists)
        {
            dir.Create();
        }
    }

    private void SetupDirectories() 
    {
        SetupRootdirectory();

        Savegame.Setup();
        AuthentificationController.Setup();
    }

    void Start()
    {
        SetupDirectories();
    }

   
}
