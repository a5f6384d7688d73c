/*
 * Switches on every mission object listed in MissionInUse each time this object is enabled.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MissionManager : MonoBehaviour {

	public GameObject[] MissionInUse;

	// Use this for initialization
	void OnEnable () {
		for (int i = 0; i < MissionInUse.Length; i++)
		{
			MissionInUse[i].SetActive(true);
		}
	}

}
