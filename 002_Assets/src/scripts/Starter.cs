/*
 * Runs a race start. StartAnim plays three cutscene clips, unmutes both engines, shows the UI and
 * starts StartRace, which counts down and auto-launches at zero. Launch and AutoLaunchCar enable
 * controls on both cars by SendMessage, and StarterCam reparents the camera onto the car.
 * CheckTutorial and PassTut step through a three-part tutorial that pauses time, tracked by
 * F_pass, S_pass and T_pass. FixedUpdate swings the camera toward the enemy while its fill bar
 * leads, and back when it stops leading.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Starter : MonoBehaviour 
{
		public int countMax;
		int countDown;
	
		public GameObject[] LabelsObjs;
	
		public GameObject[] UIContents;
	
		public bool Launched;
		public bool AutoLaunch;
	
		public GameObject Player;
		public GameObject Enemy;
	
		public GameObject[] LaunchedStatus;
		public GameObject NosButton;
	    public GameObject GearButton;
	
		int lauchMaxCount = 3;
		int lauchCountDown;
	
	
		int Status;
	
		public GameObject myMeter;
		public UISprite GasFill;
		float StartRPM;
		public GameObject CamTarget;
		public GameObject CamPivot;
		public UISprite EnemyFill;
		public UISprite PlayerFill;
		public bool fillCheck;
		public bool leadcheck;
		public int myPos;
		public GameObject FininshLine;
		public AudioSource EngineAudio;
		public AudioSource EnemyEngineAudio;
		public RaceTimer UITimer;
        public GameObject[] Tutorial;
        bool F_pass;
        bool S_pass;
        bool T_pass;
	    public GameObject Dirtness;
	    public GameObject PlayerCarEntry;
	    public GameObject EnemyCarEntry;


    /// <summary>
    /// Tag lookups replace any Inspector values; the two audio lookups need objects tagged
    /// EngineAudio and EnemyAudio, or GetComponent is called on a null reference.
    /// </summary>
    public void Start ()
		{
			Player = GameObject.FindWithTag("Player");
            PlayerCarEntry = GameObject.FindWithTag("PlayerCarEntry");
            EnemyCarEntry = GameObject.FindWithTag("EnemyCarEntry");
            CamTarget = GameObject.FindWithTag ("CameraTarget");
			CamPivot = GameObject.FindWithTag ("CamPivot");
			Enemy = GameObject.FindWithTag("Enemy");
			EngineAudio = GameObject.FindWithTag ("EngineAudio").GetComponent<AudioSource>();
			EnemyEngineAudio= GameObject.FindWithTag ("EnemyAudio").GetComponent<AudioSource>();


		}

    /// <summary>
    /// Each call dismisses the first unfinished step and resumes time and audio. After the first
    /// two steps it waits 4.2 or 2.2 seconds, then CheckTutorial shows and pauses on the next step.
    /// The third step stores ShowTut, so later races skip the tutorial.
    /// </summary>
    public IEnumerator PassTut()
    {
        if (!F_pass)
        {
            Tutorial[0].SetActive(false);
            Time.timeScale = 1;
            AudioListener.pause = false;
            F_pass = true;

            yield return new WaitForSeconds(4.2f);

            CheckTutorial();

        }
        else if (F_pass && !S_pass)
        {
            Tutorial[1].SetActive(false);
            Time.timeScale = 1;
            AudioListener.pause = false;
            S_pass = true;
            yield return new WaitForSeconds(2.2f);
            CheckTutorial();
        }
        else if (F_pass && S_pass && !T_pass)
        {
            Tutorial[2].SetActive(false);
            Time.timeScale = 1;
            AudioListener.pause = false;
            T_pass = true;
            ObscuredPrefs.SetString("ShowTut", "Done");

        }

  
       
    }

	public void CheckTutorial()
	{
        if (!F_pass)
            Tutorial[0].SetActive(true);
        else if (F_pass && !S_pass)
            Tutorial[1].SetActive(true);
        else if (F_pass && S_pass && !T_pass)
            Tutorial[2].SetActive(true);


        // Zero timeScale also freezes the scaled WaitForSeconds in StartRace's countdown until
        // PassTut sets it back to 1.
        Time.timeScale = 0;
	    AudioListener.pause = true;



    }

		
	public IEnumerator StartRace()
		{
            yield return new WaitForSeconds(1.3f);

	        if (!ObscuredPrefs.HasKey("ShowTut"))
	            CheckTutorial();

	        countDown = countMax;
			// With countMax 3, labels 3, 2 and 1 each show for one second with the FOV animation,
			// then label 0 launches; LabelsObjs needs countMax + 1 entries.
			while (countDown > -1)
			{

				if(countDown ==  0)
					{
						LabelsObjs[countDown].SetActive (true);
						// At zero the meter is told the start happened and both cars launch
						// without player input.
						myMeter.SendMessage("StarterLaunched");
						AutoLaunchCar();
				}
				else 
				{
						LabelsObjs[countDown].SetActive (true);
						Camera.main.GetComponent<Animation>()["CamStartFOV"].layer = 1;
						Camera.main.GetComponent<Animation>()["CamStartFOV"].speed = 2f;
						Camera.main.GetComponent<Animation>().Play ("CamStartFOV");
				}
				yield return new WaitForSeconds(1);
				LabelsObjs[countDown].SetActive (false);
				countDown--;

			}


		}

	public IEnumerator StartAnim()
		{
            PlayerCarEntry.GetComponent<AnimSpeed>().enabled = true;
            EnemyCarEntry.GetComponent<AnimSpeed>().enabled = true;

			GetComponent<Animation>()["CutSceneCam1"].speed = 0.25f;
			GetComponent<Animation>().Play ("CutSceneCam1");
			 // Real duration is clip length divided by speed: a 2-second clip at speed 0.25 takes
			 // 8 seconds.
			 yield return new WaitForSeconds(GetComponent<Animation>()["CutSceneCam1"].length/0.25f);
			GetComponent<Animation>()["CutSceneCam2"].speed = 0.5f;
			GetComponent<Animation>().Play ("CutSceneCam2");
            yield return new WaitForSeconds(GetComponent<Animation>()["CutSceneCam2"].length / 0.5f);

            GetComponent<Animation>()["CutSceneCam3"].speed = 0.5f;
            GetComponent<Animation>().Play("CutSceneCam3");
            yield return new WaitForSeconds(GetComponent<Animation>()["CutSceneCam3"].length / 0.5f);
			GetComponent<Animation>().Play ("RaceCamIdle");

			EngineAudio.mute = false;
			EnemyEngineAudio.mute = false;
			// Race UI appears only after all three cutscene clips have finished.
			for(int i = 0; i<UIContents.Length;i++)
				{
			UIContents[i].SetActive(true);
			}
			StartCoroutine(StartRace());
		}

	public IEnumerator Launch()
		{
			Debug.Log ("UserLaunched");

			
				Launched = true;
				Player.SendMessage ("EnableControls");
				Enemy.SendMessage ("EnableControls");
				// The first UI content reverses its animation here, whereas AutoLaunchCar sends
				// NoPress and hides it.
				UIContents[0].SendMessage("ReverseAnim");
				Camera.main.GetComponent<Animation>().Stop ();
				yield return new WaitForSeconds(1.1f);
				NosButton.SetActive(true);
				GearButton.SetActive(true);
			}



	public void AutoLaunchCar()
		{
			Debug.Log ("AutoLaunched");

			UITimer.StartNow ();
			NosButton.SetActive(true);
			GearButton.SetActive(true);
			GetComponent<Animation>().Stop ();
				Player.SendMessage ("EnableControls");
				Enemy.SendMessage ("EnableControls");
				UIContents[0].SendMessage("NoPress");
				UIContents[0].SetActive (false);
				StartCoroutine (StarterCam ());	

		}

	public IEnumerator AiLaunch()
		{
		float delay = Random.Range(0.2f, 0.7f);

			yield return new WaitForSeconds(delay);
	

		}

	public IEnumerator StarterCam()
		{
		GetComponent<Animation>()["CamLookAt"].speed = 1f;
		Camera.main.GetComponent<Animation>().CrossFade ("CamLookAt");
		yield return new WaitForSeconds (GetComponent<Animation>()["CamLookAt"].length/1f);
		// The camera is parked under CamTarget and the pivot is zeroed at the target's origin.
		// Then the camera is nested under the pivot, so the pivot's AnimSpeed motion carries it.
		Camera.main.transform.parent = CamTarget.transform;
		CamPivot.transform.parent = CamTarget.transform; 
		CamPivot.transform.localRotation = Quaternion.identity;
		CamPivot.transform.localPosition = Vector3.zero;
		Camera.main.transform.parent = CamPivot.transform;
			CamPivot.GetComponent<AnimSpeed>().enabled = true;
		GetComponent<Animation> ()["CamToCar"].speed = 0.8f;
			Camera.main.GetComponent<Animation> ().CrossFade ("CamToCar");
		yield return new WaitForSeconds (GetComponent<Animation> ()["CamToCar"].length/0.8f);


		// Clearing fillCheck re-arms the enemy-camera switch in FixedUpdate.
		fillCheck = false;
		}
		
		public void FixedUpdate()
		{
		
		// This branch fires when the enemy fill exceeds the player's by more than 0.02 while the
		// player is under 0.75; for example, enemy 0.50 against player 0.45. fillCheck stops it
		// replaying each step.
		if	(!(EnemyFill.fillAmount <= PlayerFill.fillAmount + 0.02f) && fillCheck == false && !(PlayerFill.fillAmount >= 0.75f))
			{
				GetComponent<Animation>() ["CamOnEnemy"].speed = 0.8f;
				Camera.main.GetComponent<Animation> ().CrossFade ("CamOnEnemy");
				fillCheck = true;
				leadcheck = true;
			}
		else if (!(EnemyFill.fillAmount >= PlayerFill.fillAmount + 0.02f) && leadcheck == true && !(PlayerFill.fillAmount >= 0.75f))
			{
				GetComponent<Animation>() ["CamOnEnemy"].normalizedTime =1;
				GetComponent<Animation>() ["CamOnEnemy"].speed = -0.8f;
				Camera.main.GetComponent<Animation>().CrossFade ("CamOnEnemy");
				fillCheck = false;
				leadcheck = false;
		
			}

	
		}
}
