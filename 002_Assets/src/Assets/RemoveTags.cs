using System;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
[Serializable]
public class RemoveTags : MonoBehaviour
{
    public Transform myT;

    public virtual void Start()
    {
        var enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            Transform i = ((Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(Transform))));
            i.tag = "Untagged";
            UnityRuntimeServices.Update(enumerator, i);
        }
    }
    public virtual void Main()
    {
    }
}
