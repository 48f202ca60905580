/*
 * Base popup: on Start it subscribes to AnimatorManager's static event and plays its show state;
 * once that state exits it listens to MyButton clicks, and closing destroys it and hands control
 * back to its parent screen.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PopupAnimationStates { ShowInterfaceAnimation }

/// <summary>
/// Base of every popup: plays its show animation, then takes button clicks until it closes.
/// </summary>
public class GenericPopup : MonoBehaviour
{
    public GenericInterfaceController parent;

    public virtual void Start()
    {
        // The event is static and shared by every animator, so AnimationDone filters by state
        // name.
        AnimatorManager.onDoneAnimation += AnimationDone;
        GetComponent<Animator>().Play(PopupAnimationStates.ShowInterfaceAnimation.ToString());
    }

    protected virtual void AnimationDone(AnimatorStateInfo stateinfo)
    {
        if (stateinfo.IsName(PopupAnimationStates.ShowInterfaceAnimation.ToString()))
        {
            AnimatorManager.onDoneAnimation -= AnimationDone;
            EnablePopup();
        }
    }

    public virtual void EnablePopup()
    {
        MyButton.onButtonUp -= PerformClickActionsPopup;
        MyButton.onButtonUp += PerformClickActionsPopup;
    }

    public virtual void PerformClickActionsPopup(GameObject button)
    {
    }

    public virtual void ClosePopup(bool _enableInterface = true, UnityAction actionWhenPopupCloses = null)
    {
        // Destroy is deferred to the end of the frame, so name is still readable for the parent
        // below.
        Destroy(gameObject);

        if (_enableInterface && parent != null)
        {
            parent.PopupWasClosed(name);
        }

        if (actionWhenPopupCloses != null)
        {
            actionWhenPopupCloses();
        }
    }

    public virtual void OnDestroy()
    {
        // Removes both static handlers so a destroyed popup is never called again.
        MyButton.onButtonUp -= PerformClickActionsPopup;
        AnimatorManager.onDoneAnimation -= AnimationDone;
    }
}
