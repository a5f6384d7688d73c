/*
 * On start, sets each direct child's tag to Untagged; deeper descendants keep their tags.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
[Serializable]
public class RemoveTags : MonoBehaviour
{
    public Transform myT;

    public virtual void Start()
    {
        foreach (Transform i in transform)
        {
            i.tag = "Untagged";
        }
    }
}
