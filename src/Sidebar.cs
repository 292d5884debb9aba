/*
 * Runs the countdown for the resource tick and shows the four resource amounts. When the countdown
 * passes zero it restarts and asks the GameFieldHandler on gameField to calculate resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sidebar : MonoBehaviour
{
    float tickerSeconds;
    public Text textGold;
    public Text textWood;
    public Text textFood;
    public Text textCrystal;
    public Text textTicker;
    public GameObject gameField;


    private void Start()
    {
        tickerSeconds = ConstParameters.TICK_IN_SECONDS;
        Tick();
    }

    private void Update()
    {
        tickerSeconds -= Time.deltaTime;
        if (tickerSeconds < 0)
        {
            // Reset to the full period; any time past zero is dropped.
            tickerSeconds = ConstParameters.TICK_IN_SECONDS;
            gameField.GetComponent<GameFieldHandler>().CalculateRessources();
        }
        Tick();
    }

    public void SetGold(int amount)
    {
        textGold.text = string.Empty + amount;
    }

    public void SetWood(int amount)
    {
        textWood.text = string.Empty + amount;
    }

    public void SetFood(int amount)
    {
        textFood.text = string.Empty + amount;
    }

    public void SetCrystal(int amount)
    {
        textCrystal.text = string.Empty + amount;
    }

    public void Tick()
    {
        int seconds = (int)tickerSeconds;
        // This keeps hundredths, not tenths. For example, 7.456 s gives 7 and 45, which display as
        // "07:45".
        int tenth = (int)((tickerSeconds - (int)tickerSeconds) * 100);
        textTicker.text = seconds.ToString("D2") + ":" + tenth.ToString("D2");
    }
}
