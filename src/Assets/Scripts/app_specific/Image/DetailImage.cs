/*
 * Serializable wrapper holding a sprite array for editing in Unity inspectors.
 */
using System;
using UnityEngine;


[Serializable]
public class DetailImage
{
    public Sprite[] m_image;
}
