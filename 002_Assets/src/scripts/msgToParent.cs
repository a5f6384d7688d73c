/*
 * Forwards a click to a parent object as a named message, after an optional button effect.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class msgToParent : MonoBehaviour
{
    public virtual IEnumerator OnClick()
    {
        if (HasEffect)
        {
            ButtonEffect.SetActive(true);
            // The message goes out after a sixth of the effect clip's length, while the clip is
            // still playing.
            yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        }

        Parent.SendMessage(msg);
    }

    public GameObject Parent;
    public string msg;
    public bool HasEffect;
    public GameObject ButtonEffect;
}
