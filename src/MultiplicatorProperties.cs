/*
 * Serializable data pairing an image with active and inactive sprites and a percent.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MultiplicatorProperties
{
    public Image multiplyImage;

    public Sprite active;
    public Sprite inactive;

    public float percent;
}
