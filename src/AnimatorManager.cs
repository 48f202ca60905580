using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sits on the animator controllers' states and tells the scripts when a state has played.
/// </summary>
public class AnimatorManager : StateMachineBehaviour
{
    public static event UnityAction<AnimatorStateInfo> onDoneAnimation;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        onDoneAnimation?.Invoke(stateInfo);
    }
}
