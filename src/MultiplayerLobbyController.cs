/*
 * Drives the lobby's login form: the login and register buttons send the typed username and
 * password to the network client manager, and the result methods switch the panels. Until
 * LoginSuccess runs, the stats panel and the search button stay hidden. After it runs they are
 * shown and the login window is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerLobbyController : MonoBehaviour
{

    public GameObject buttonMainMenu;
    public GameObject buttonSearchGame;

    public GameObject buttonLogin;
    public GameObject buttonRegister;
    
    public GameObject inputUsername;
    public GameObject inputPassword;

    public GameObject panelStats;
    public GameObject windowLogin;
    
    public NetworkClientManager clientMgr;

    // Use this for initialization
    void Start()
    {
        
        this.panelStats.SetActive(false);
        this.buttonSearchGame.SetActive(false);
        // Listeners are attached in code, so the buttons need a Button component on these
        // GameObjects.
        buttonLogin.GetComponent<Button>().onClick.AddListener(OnLoginButtonClick);
        buttonRegister.GetComponent<Button>().onClick.AddListener(OnRegisterButtonClick);
    }

    private void OnLoginButtonClick()
    {
        // Passes the raw field text, with no check for empty input.
        this.clientMgr.Login(this.GetUsername(), this.GetPassword());
    }
    private void OnRegisterButtonClick()
    {
        this.clientMgr.Register(this.GetUsername(), this.GetPassword());
    }

    private string GetUsername()
    {
        return this.inputUsername.GetComponent<InputField>().text;
    }

    private string GetPassword()
    {
        return this.inputPassword.GetComponent<InputField>().text;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Switches the lobby to its logged-in state by calling LoginSuccess.
    /// </summary>
    public void Authenticate(Userdata userdata)
    {
        this.LoginSuccess();
    }

    public void LoginSuccess()
    {
        this.panelStats.SetActive(true);
        this.buttonSearchGame.SetActive(true);
        this.windowLogin.SetActive(false);
    }

    public void LoginFailed()
    {
        // On failure only the two fields are cleared; the login window stays open for another try.
        this.inputUsername.GetComponent<InputField>().text = string.Empty;
        this.inputPassword.GetComponent<InputField>().text = string.Empty;
    }
}
