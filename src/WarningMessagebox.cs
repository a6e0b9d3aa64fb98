/*
 * Shows a coloured message by activating its object; Update counts the seconds down and hides it
 * at zero, while a zero time, as PromptMessage gives, keeps it shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningMessagebox : MonoBehaviour
{
    public Text Message;
    float HideTime;

    public void WarningMessage(string text, float seconds = 3) => Show(text, Color.red, seconds);
    public void GreenMessage(string text, float seconds) => Show(text, Color.green, seconds);
    public void PromptMessage(string text) => Show(text, Color.white, 0);

    void Show(string text, Color color, float seconds)
    {
        Message.text = text;
        Message.color = color;
        HideTime = seconds;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (HideTime > 0 && (HideTime -= Time.deltaTime) <= 0) gameObject.SetActive(false);
    }
}
