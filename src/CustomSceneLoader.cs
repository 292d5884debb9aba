using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomSceneLoader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Public so UI buttons can call it with a scene name.
    /// </summary>
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void ExitApplication()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
