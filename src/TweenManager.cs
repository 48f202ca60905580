/*
 * Packs the target coordinates, duration, easing, local flag, completion message with its
 * receiver, and start delay into one iTween argument table. It then starts a move of the target
 * with that table for MoveTo, and a rotation for any other MoveTween value.
 */
using System.Collections;
using UnityEngine;

public enum MoveTween { MoveTo, RotateTo }

/// <summary>
/// Hands moves and turns of an object to iTween.
/// </summary>
public class TweenManager
{
    public void MakeTween(MoveTween type, GameObject target, float x, float y, float z, float time, iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget = null, float delay = 0)
    {
        Hashtable args = new Hashtable { { "x", x }, { "y", y }, { "z", z }, { "time", time }, { "easetype", easeType }, { "islocal", isLocal },
            { "oncomplete", onComplete }, { "oncompletetarget", onCompleteTarget }, { "delay", delay } };

        if (type == MoveTween.MoveTo)
        {
            iTween.MoveTo(target, args);
        }
        else
        {
            iTween.RotateTo(target, args);
        }
    }
}
