using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A text shown on screen for some seconds; a click on it calls its action and closes it.
/// </summary>
public class UINotification : MonoBehaviour
{
    UnityAction onClick;

    public static void ShowNotification(Sprite icon, string text, float seconds, bool flag, UnityAction onClick, UINotificationParameters parameters)
    {
        GameObject notification = new GameObject("UINotification" + parameters, typeof(Image), typeof(Text));
        notification.GetComponent<Image>().sprite = icon;
        notification.GetComponent<Text>().text = text;
        notification.AddComponent<UINotification>().onClick = onClick;
        Destroy(notification, seconds);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (onClick != null)
                onClick();
            Destroy(gameObject);
        }
    }
}
