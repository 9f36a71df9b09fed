/*
 * Serializable set of blender references: the object, its two image slots, and the original and
 * point sprites.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class cBlender
{
    public GameObject               Blender;
    public Image                    Blender_Image;
    public Image                    Blender_FlavorImage;
    public Sprite                   Blender_OrignalImage;
    public Sprite                   Blender_PointImage;
}
