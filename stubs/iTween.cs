// Stand-in for the iTween animation library: no frames; after delay + time seconds of game time the
// target stands at the end of the move and oncomplete is sent.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeOutExpo }

    public static void MoveTo(GameObject target, Hashtable args) => Tween(target, args, false);
    public static void RotateTo(GameObject target, Hashtable args) => Tween(target, args, true);

    static void Tween(GameObject target, Hashtable args, bool rotate)
    {
        float wait = (float)args["time"] + (float)args["delay"];
        Time.Schedule(wait, 0, () =>
        {
            Vector3 end = new Vector3((float)args["x"], (float)args["y"], (float)args["z"]);
            if (rotate) target.transform.eulerAngles = end; else target.transform.position = end;
            GameObject receiver = (args["oncompletetarget"] as GameObject) ?? target;
            if (receiver) receiver.SendMessage((string)args["oncomplete"]);
        }, target);
    }
}
