/*
 * Closes the race panel by reversing its animation, then starts the normal race starter directly
 * or the drag starter by message.
 */
using UnityEngine;

[System.Serializable]
public class RaceContinue : MonoBehaviour
{

	public RaceStarter myStarter;

	public AnimSpeed myMain;

	public bool isDrag;

	public Starter DragStarter;
	
	
	public virtual void OnClick()
	{
		if (!isDrag) {
			myMain.GetComponent<AnimSpeed>().ReverseAnim();
			myStarter.StartAnim();
		} else {
			myMain.GetComponent<AnimSpeed>().ReverseAnim();
			DragStarter.SendMessage("StartAnim");
		}
	}
}
