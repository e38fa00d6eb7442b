/*
 * Coordinates one level. At start it finds the tagged people, cops and arrows, and it switches
 * them between states 1 and 0 on pause toggles. It counts collected media to end the level and
 * saves progress to PlayerPrefs. After a delay and a fade, it shows an interstitial ad requested
 * in Awake and loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class GameState : MonoBehaviour {

	private GameObject goPeople;
	private GameObject[] goCops;
	private GameObject[] goArrows;
	private GameObject cameraScripts;
	
	//Textos para el GUI de los medios.
	public Transform playT;
	public Transform pauseT;

	/// <summary>
	/// Start recounts mediosTotal from the objects tagged Medios, and MediaPickUp raises
	/// mediosCount by one per call.
	/// </summary>
	public int mediosCount,mediosTotal;
	public TextMesh medCount;
	public MeshRenderer medCountR;

	public TextMesh FMTxtMesh;
	public MeshRenderer FMRenderer;

	public string FinalMessage = "FinalMessage";

	private bool paused = false;
	/// <summary>
	/// Set once the last media is collected; like a people state of 4, it makes TogglePause return
	/// at once.
	/// </summary>
	private bool finished = false;
	
	GoogleMobileAds.Api.InterstitialAd interstitial;

	void Awake(){

		RequestInterstitial ();
	}

	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		
		// Initialize an InterstitialAd.
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		// Called when the ad is closed.
		interstitial.AdClosed += HandleInterstitialClosed;
		
		// Load the interstitial with the request.
		interstitial.LoadAd(createAdRequest());
	}

	private GoogleMobileAds.Api.AdRequest createAdRequest()
	{
		return new GoogleMobileAds.Api.AdRequest.Builder().Build();
	}
	
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		
	}

	void Start () {
		goCops = GameObject.FindGameObjectsWithTag("Cops");
		goArrows = GameObject.FindGameObjectsWithTag ("Arrow");
		goPeople = GameObject.FindWithTag("People");
		cameraScripts = GameObject.Find ("CameraGuide");

		mediosTotal = GameObject.FindGameObjectsWithTag ("Medios").Length;
		// Shows collected over total, for example "0/5".
		medCount.text = ""+ mediosCount + "/"+ mediosTotal;

		Color aux = medCountR.material.color;
		aux.a = 1;
		medCountR.material.color = aux;

		FMTxtMesh.text = FinalMessage;
	}
	
	// Update is called once per frame
	void Update () {

		//perdio el juego por ser capturado
		if( goPeople.GetComponent<PeopleControl>().state == 4 ){
			// While the people state is 4, each frame resets any cop still in state 1 to 0, along
			// with its PM state and its animation.
			for( int i=0; i<goCops.Length;i++ ){
				if(goCops[i].GetComponent<CopsControl>().state==1){
					goCops[i].GetComponent<CopsControl>().state=0;
					goCops[i].GetComponent<CopsControl>().PM.state=0;
					goCops[i].GetComponent<CopsControl>().animator.SetInteger("AnimState",0);
				}
			}
			TogglePause();
		}

		//pausa
		if( Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Escape)){
			TogglePause();
		}
	}		
	
	/// <summary>
	/// Alternates between two setups. The first call, with paused false, sets people and cops to
	/// state 1, lets arrows rotate, enables click turning and shifts the play and pause labels 2
	/// units apart. The next call sets state 0 and disables rotation and turning.
	/// </summary>
	public void TogglePause(){

		if(goPeople.GetComponent<PeopleControl>().state == 4 || finished)		return;

		if (paused) {
			playT.position = playT.position - new Vector3 (0, -2, 0);
			pauseT.position = pauseT.position + new Vector3 (0, -2, 0);

			goPeople.GetComponent<PeopleControl> ().state = 0;
			for (int i=0; i<goCops.Length; i++) {
				goCops [i].GetComponent<CopsControl> ().state = 0;
			}

			for (int i=0; i<goArrows.Length; i++) {
				goArrows [i].GetComponent<ArrowRotation> ().rotateBool = false;
			}
			cameraScripts.GetComponent<ArrowSelection>().enabled = false;

		} else {
			playT.position = playT.position + new Vector3 (0, -2, 0);
			pauseT.position = pauseT.position - new Vector3 (0, -2, 0);

			goPeople.GetComponent<PeopleControl> ().state = 1;
			for (int i=0; i<goCops.Length; i++) {
				goCops [i].GetComponent<CopsControl> ().state = 1;
			}

			for (int i=0; i<goArrows.Length; i++) {
				goArrows [i].GetComponent<ArrowRotation> ().rotateBool = true;
			}
			cameraScripts.GetComponent<ArrowSelection>().enabled = true;

		}
		paused = !paused;
	}

	public void MediaPickUp(){

		mediosCount++;
		medCount.text = "" + mediosCount + "/" + mediosTotal;  
		
		if( mediosCount >= mediosTotal ){
			
			goPeople.GetComponent<PeopleControl> ().state = 0;
			goPeople.GetComponent<PeopleControl> ().animator.SetInteger ("AnimState", 5);
			
			for (int i=0; i<goCops.Length; i++) {
				goCops [i].GetComponent<CopsControl> ().state = 0;
			}
			
			for (int i=0; i<goArrows.Length; i++) {
				goArrows [i].GetComponent<ArrowRotation> ().rotateBool = false;
			}

			cameraScripts.GetComponent<ArrowSelection>().enabled = false;
			finished = true;
			StartCoroutine(FadeIn(FMRenderer));

			int maxLvl, curLvl;
			// A missing key returns an empty string, so TryParse fails and the level reads as 0.
			int.TryParse(PlayerPrefs.GetString("MaxLevel"), out maxLvl);
			int.TryParse(PlayerPrefs.GetString("CurrentLvl"), out curLvl);

			// Only finishing the furthest level reached unlocks one more.
			if(curLvl == maxLvl){
				maxLvl++;

				string maxLvlChanged;
				// Pads the level to three digits, so 7 becomes "007" and 12 becomes "012"; the
				// same form names the scene that LoadNext loads.
				if(maxLvl<10){	maxLvlChanged =  "00"+maxLvl.ToString();		}
				else{			maxLvlChanged =  "0"+maxLvl.ToString();			}

				PlayerPrefs.SetString("MaxLevel",maxLvlChanged);
			}
			// From the last build index, nothing further is loaded.
			if(curLvl < (Application.levelCount -1)){
				curLvl++;

				string curLvlChanged;

				if(curLvl<10){	curLvlChanged =  "00"+curLvl.ToString();		}
				else{			curLvlChanged =  "0"+curLvl.ToString();			}

				PlayerPrefs.SetString("CurrentLvl",curLvlChanged);
				StartCoroutine(LoadNext(curLvlChanged));
			}
			PlayerPrefs.Save ();
		}
	}

	IEnumerator LoadNext(string next){
		
		// Waits eight seconds, then waits for the duration returned by BeginFade, shows the ad if
		// it is ready and loads the scene by its padded name.
		yield return new WaitForSeconds(8);
			
		float fadeTime = GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		MostrarAd ();
		Application.LoadLevel(next);
	}

	IEnumerator FadeIn(MeshRenderer TM){
		 
		Color color = new Color (0, 0, 0, 0);
		// Alpha is read back from the material and rises 0.25 per second, so a fade from 0 takes
		// about four seconds; the starting zero alpha only lets the loop begin.
		while(color.a <1.0f)
		{
			color = TM.material.color;
			color.a += 0.25f * Time.deltaTime;
			if(color.a >=1.0f)
			{
				color.a = 1.0f;
			}
			TM.material.color = color;
			yield return 0;
		}
	}

	public void MostrarAd(){
		// Show runs only once loading has completed; otherwise no ad appears.
		if (this.interstitial.IsLoaded ()) {
			this.interstitial.Show();
		}
	}

}
