/*
 * Serializable holder for kit objects, a body position and rim positions.
 */
using System;
using UnityEngine;

[Serializable]
public class BodyKits
{
    public GameObject[] Kits;
    public Vector3 BodyPos;
    public Vector3[] RimPos;
}
