using UnityEngine;

/// <summary>
/// Base of every screen: takes button clicks while no popup covers it.
/// </summary>
public class GenericInterfaceController : MonoBehaviour
{
    public virtual void Start()
    {
        EnableButtons();
    }

    public void EnableButtons()
    {
        MyButton.onButtonUp -= PerformClickActions;
        MyButton.onButtonUp += PerformClickActions;
    }

    public void DisableButtons()
    {
        MyButton.onButtonUp -= PerformClickActions;
    }

    public virtual void PerformClickActions(GameObject button)
    {
    }

    public virtual void PopupWasClosed(string name)
    {
        EnableButtons();
    }

    public virtual void OnDestroy()
    {
        DisableButtons();
    }
}
