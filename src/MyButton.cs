using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that tells every listening screen and popup which button was clicked.
/// </summary>
public class MyButton : Button
{
    public static event UnityAction<GameObject> onButtonUp;

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (enabled && interactable && onButtonUp != null)
        {
            onButtonUp(gameObject);
        }
    }
}
