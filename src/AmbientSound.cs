/*
 * While the cursor is locked and the player is loaded, plays one bird clip every 6.5 seconds,
 * cycling through the array and wrapping.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour {
float TimeCounter;
float TimeToSound=6.5f;
public AudioClip[] BirdSounds;
int birdsound=0;
// Update is called once per frame
void Update () {
	if(Screen.lockCursor)
	{
	if(!PlayerIO.currentPlayerIO.Loaded) return;
	if(TimeCounter>=TimeToSound)
		{
			audio.PlayOneShot(BirdSounds[birdsound]);
			if(birdsound==BirdSounds.Length-1) birdsound=0; else birdsound++;
			TimeCounter=0;
		}
		else TimeCounter+=Time.deltaTime;
	}
}
}
