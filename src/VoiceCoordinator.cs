/*
 * Plays voice clips for game events and shows each line's caption in a text box, then clears the
 * caption after the clip's length. Most event methods speak once, guarded by their own flag.
 * FlashAndMap, GotAway, Run, FusePickup and Win play on every call. Each method sets waitTime
 * before calling Captionizer, which restarts the eraser so only the newest caption's timer counts.
 * The clips array needs at least seventeen entries, indexed as listed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VoiceCoordinator : MonoBehaviour {

	private AudioSource audioSource;
	public AudioClip[] clips;
	public Text captionBox;
	private string caption;
	//0 = EggRoom, 1 = LadderBut, 2 = AllFuses, 3=Fuse Pickup, 4 = Gate, 5 = LightsOut
	//6 = Needs Fuses 7 = Opening Voice 8=Richie, 9=GottaGoVoice, 10-12=Run 13 Flash And Map
	//14 WTF, 16 COUGH
	private bool scaryNoise = true, coughing=true, eggRoomFirst = true, ladderEarly=true, allFuses=true, needFuses=true, gateEarly=true
		,lightsOut=true;
	public bool win =true;
	/// <summary>
	/// Stays true until Richie() runs, and LadderEarly only speaks while it is true.
	/// </summary>
	private bool richie= true;
	/// <summary>
	/// This value is overwritten before every caption, so the 10-second starting value is never the
	/// one CaptionEraser waits on.
	/// </summary>
	private float waitTime = 10.0f;

	void Start () {
		audioSource = GetComponent<AudioSource> ();
		// The opening clip at index 7 plays unconditionally on start, with its caption timed to
		// the clip.
		waitTime = clips[7].length;
		audioSource.PlayOneShot (clips [7], 1.0f);
		caption = "Ritchie! Hey! *Whistling* Come on boy! Where'd you go?";
		Captionizer ();
	}

	public void FlashAndMap(){
		waitTime = clips[13].length;
		audioSource.PlayOneShot (clips [13], 1.0f);
		caption = "A flashlight and a map? Looks like it's my lucky day! Well... as lucky as I can be running through the sewers looking for my dog...";
		Captionizer ();
	}

	public void WTF(){
		// Speaks only on the first call that arrives while nothing is playing. A call during
		// another clip is dropped rather than queued, so a later call can still speak.
		if (scaryNoise && !audioSource.isPlaying) {
			waitTime = clips[14].length;
			audioSource.PlayOneShot (clips [14], 1.0f);
			caption = "*GASP* Oh Fuck! What the hell was that?";
			Captionizer ();
			scaryNoise = false;
		}
	}

	public void StartSearch(){
		// Unlike most one-time lines, this one and Richie ignore isPlaying, so they can overlap
		// another clip.
		if(coughing){
			waitTime = clips[16].length;
			audioSource.PlayOneShot (clips [16], 1.0f);
			caption = "Huh, looks like the gates' opened up. LOOKS LIKE IT'S TIME.. *COUGH* *COUGH* ..Fuck. Looks like it's time to find Ritchie.";
			Captionizer ();
			coughing = false;
		}
	}

	public void EggRoom(){
		if (eggRoomFirst && !audioSource.isPlaying) {
			waitTime = clips[0].length;
			audioSource.PlayOneShot(clips[0], 1.0f);
			eggRoomFirst = false;
			caption = "What the hell? What the hell is all of this?";
			Captionizer ();
		}
	}

	public void LadderEarly(){
		// Also stays silent once Richie() has cleared richie.
		if (ladderEarly && !audioSource.isPlaying && richie) {
			waitTime = clips[1].length;
			audioSource.PlayOneShot(clips[1], 1.0f);
			ladderEarly = false;
			caption = "No… Not yet. I can’t leave without Ritchie.";
			Captionizer ();
		}
	}

	public void AllFuses(){
		if (allFuses && !audioSource.isPlaying) {
		waitTime = clips [2].length;
			audioSource.PlayOneShot (clips [2], 1.0f);
			allFuses = false;
			caption = "Hey, I might just be an electrician after all…";
			Captionizer ();
		}
	}

	public void NeedFuses(){
		if (needFuses && !audioSource.isPlaying) {
			waitTime = clips [6].length;
			audioSource.PlayOneShot (clips [6], 1.0f);
			needFuses = false;
			caption = "Well, I’m not an electrician, but it looks like these need fuses…";
			Captionizer ();
		}
	}

	public void GatePower(){
		if(gateEarly && !audioSource.isPlaying){
			waitTime = clips [4].length;
			audioSource.PlayOneShot (clips [4], 1.0f);
			gateEarly = false;
			caption = "Hmmm… If I can find a way to power this gate, maybe I can get you… Just Hang in there little buddy";
			Captionizer ();
		}
	}

	public void LightsOut(){
		if(lightsOut && !audioSource.isPlaying){
			waitTime = clips [5].length;
			audioSource.PlayOneShot (clips [5], 1.0f);
			lightsOut = false;
			caption = "Oh shit… Did I-Did I put a fuse in wrong or something? Cause I feel like that is not supposed to happen. All the lights going "+
				"off is definitely not a good sign. *Sigh* Maybe I can at least get Ritchie though...";
			Captionizer ();
		}
	}

	public void Win(){
		// Plays the AudioSource's own assigned clip rather than an entry of clips, uses a fixed
		// 15-second caption time, and turns the caption text black.
		audioSource.Play ();
		waitTime = 15.0f;
		captionBox.color = Color.black;
		caption = "*Heavy breathing* Oh-Oh thank God! We got out of there… Alright, next time I’m not cheaping out on the leash. We’re going to get"+
			" you a nice one, ok? One that doesn’t break...";
		Captionizer ();
	}

	public void Richie(){
		if (richie) {
			waitTime = clips [8].length;
			audioSource.PlayOneShot (clips [8], 1.0f);
			richie = false;
			caption = "*GASP* Ritchie! Oh thank God! I thought I lost you! Alright, come on. Let’s get the hell out of here.";
			Captionizer ();
		}
	}

	public void GotAway(){
		waitTime = clips[9].length;
		audioSource.PlayOneShot (clips [9], 1.0f);
		caption = "Fuck… I think I got away. For now at least… I just got to find Ritchie and get out of here...";
		Captionizer ();
	}

	public void Run(){
		// Integer Random.Range excludes its upper bound, so num is 10, 11 or 12, and 12 falls
		// through to the last caption.
		int num = Random.Range (10, 13);
		waitTime = clips [num].length;
		audioSource.PlayOneShot (clips [num], 1.0f);
		if (num == 10) {
			caption = "oooOOOH SHIT! I gotta run! Fuck fuck fuck fuck fuck fuck fuck...";
		} else if (num == 11) {
			caption = "FUCK! Oh shit, Gotta Run! Fuck!";
		} else {
			caption = "Oh no! Not again, dammit!";
		}
		Captionizer ();
	}

	public void FusePickup(){
		waitTime = clips [3].length;
		audioSource.PlayOneShot (clips [3], 1.0f);
		caption = "Hey, I think I just found a fuse...";
		Captionizer ();
	}

	public void Captionizer(){
		captionBox.text = caption;
		// Stopping by name first cancels any pending eraser, so an earlier, shorter timer cannot
		// blank this newer caption.
		StopCoroutine ("CaptionEraser");
		StartCoroutine ("CaptionEraser");
	}

	IEnumerator CaptionEraser(){
		// waitTime is read once when the coroutine starts, so changing it afterwards only takes
		// effect through a restarted coroutine.
		yield return new WaitForSeconds (waitTime);
		captionBox.text = string.Empty;
	}

}
