using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

// The script of the Loading scene: loads the level that the caller named.
public class LoadLevel : MonoBehaviour {

	public static string LevelName;
	public float Delay = 2f;

	public virtual IEnumerator Start (){
		yield return new WaitForSeconds(Delay);
		SceneManager.LoadScene(LevelName, LoadSceneMode.Single);
	}
}
