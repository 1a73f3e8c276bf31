/*
 * Draws a menu with Unity's immediate-mode GUI that opens on a timed intro and then switches
 * between a main page, a settings page, a credits page and a confirmation for deleting the saved
 * world. OnGUI reads the fields listid and Loaded on every GUI event to pick what to draw, and the
 * buttons change them, so a page change shows on the next event. Until Loaded is set, OnGUI
 * instead fades fadeOutTexture in and out by the wait timer and ends the intro after ten seconds
 * or on any key.
 */
using UnityEngine;

[System.Serializable]
public class Sounds
{
	public string SoundName;
	public AudioClip File;
}

public class MainMenu : MonoBehaviour 
{

	public GUIStyle buttonstyle;
	public GUIStyle boxstyle;
	public GUIStyle RedCross;
	public Texture Background;
	/// <summary>
	/// Selects the page OnGUI draws: 0 main, 1 settings, 2 credits, 3 delete confirmation; any
	/// other value draws only the background.
	/// </summary>
	private int listid = 0;

	/// <summary>
	/// Shared by the settings and credits pages and reset to zero by their back buttons, so each
	/// page opens at the top.
	/// </summary>
	private Vector2 scrollviewpos = new Vector2(0.0f, 0.0f);

	private int CurrentResolutionIndex;

	[Multiline]
	public string Credits;

	private bool showRes = false;

	private bool Loaded = false;
	private float wait = 0;

	public AudioClip introsound;
	
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.1f;
	public int drawDepth = -1000;
	
	/// <summary>
	/// Opacity of the intro overlay, kept in 0..1 by Clamp01; Start sets it to 0 before the first
	/// fade.
	/// </summary>
	private float alpha = 1.0f;
	/// <summary>
	/// A value of -1 (fadeIn) makes the first intro phase raise alpha and 1 (fadeOut) lowers it;
	/// later phases flip the sign in OnGUI.
	/// </summary>
	private float fadeDir = -1;
	
	/// <summary>
	/// Labels indexed by QualitySettings.GetQualityLevel(); the quality button wraps the level back
	/// to 0 when it reaches this array's length, 4.
	/// </summary>
	public static string[] LOD = new string[]{"Minimum", "Mittel", "Gut", "Hervorragend"};

	void Awake () 
	{
		// GetResolutionIndex returns -1 when the current size matches no listed resolution, and
		// index 0 is used then.
		CurrentResolutionIndex = GetResolutionIndex();

		if(CurrentResolutionIndex == -1)
			CurrentResolutionIndex = 0;
	}

	void Start()
	{
		alpha = 0;
		fadeIn();

		GetComponent<AudioSource>().PlayOneShot(introsound);
	}
	
	void OnGUI () 
	{
		if(Loaded)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Background);

			if(listid == 0)
			{
				if(FM.HasSeedFile())
				{
					// The continue button is 3.5/6 of the screen wide and the X beside it 0.5/6,
					// together filling the same 4/6 as the other buttons; Screen.width/6 is
					// integer division, so 1000 px gives 166 and 581.
					if(GUI.Button(new Rect(Screen.width/6, Screen.height/6*3, Screen.width/6*3.5f, Screen.height/10), "Fortsetzen", buttonstyle))
					{
						Application.LoadLevel ("game");
					}

					if(GUI.Button(new Rect(Screen.width/6 + Screen.width/6*3.5f, Screen.height/6*3, Screen.width/6*0.5f, Screen.height/10), "X", buttonstyle))
					{
						// Goes to the confirmation page rather than deleting the world at once.
						this.listid = 3;
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width/6, Screen.height/6*3, Screen.width/6*4, Screen.height/10), "Spiel starten", buttonstyle))
					{
						Application.LoadLevel ("game");
					}
				}
				
				
				if(GUI.Button(new Rect(Screen.width/6, Screen.height/6*4, Screen.width/6*4, Screen.height/10), "Einstellungen", buttonstyle))
				{
					this.listid = 1;
				}

				if(GUI.Button(new Rect(Screen.width/6, Screen.height/6*5, Screen.width/6*4, Screen.height/10), "Credits", buttonstyle))
				{
					this.listid = 2;
				}
				
				// A square of width/15 in the top-right corner; its height comes from the width so
				// it stays square.
				if(GUI.Button(new Rect(Screen.width/15*14, 0, Screen.width/15, Screen.width/15), "", RedCross))
				{
					Application.Quit ();
				}
			}
			else if(listid == 1)
			{
				scrollviewpos = GUILayout.BeginScrollView( scrollviewpos, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height));

				GUILayout.Box("Einstellungen", boxstyle);

				GUILayout.Label("\n");

				if(GUILayout.Button("Grafikqualität: " + LOD[QualitySettings.GetQualityLevel()], buttonstyle)) 
				{
					// Steps one level up and wraps; for example level 3 becomes 4, equals
					// LOD.Length and turns into 0.
					int qualitysettings = QualitySettings.GetQualityLevel();

					qualitysettings++;

					if(qualitysettings == LOD.Length)
						qualitysettings = 0;

					QualitySettings.SetQualityLevel(qualitysettings);
				}

				GUILayout.Label("\n");

				// Read and written back on every GUI event; the slider spans 5 to 20 chunks and
				// its value is rounded before saving, so only whole chunk counts are stored.
				int curview = PlayerPrefs.GetInt("sightview");
				GUILayout.Box("Sichtweite: " + curview + " Chunks", boxstyle);
				float newview = GUILayout.HorizontalSlider(curview, 5.0f, 20.0f);
				PlayerPrefs.SetInt("sightview", Mathf.RoundToInt(newview));

				GUILayout.Label("\n");

				if(Screen.fullScreen)
				{
					if(GUILayout.Button("Fenstermodus", buttonstyle))
					{
						Screen.fullScreen = false;
					}
				}
				else
				{
					if(GUILayout.Button("Vollbild", buttonstyle))
					{
						Screen.fullScreen = true;
					}
				}

				GUILayout.Label("\n");

				if(GUILayout.Button("Auflösung", buttonstyle))
				{
					if(showRes)
					{
						showRes = false;
					}
					else
					{
						showRes = true;
					}
				}

				if(showRes)
				{
					// Lists every resolution the screen reports; choosing one keeps the current
					// full screen setting.
					foreach(Resolution res in Screen.resolutions)
					{
						if(GUILayout.Button(res.width +  "x" + res.height, buttonstyle))
						{
							Screen.SetResolution(res.width, res.height, Screen.fullScreen);
						}
						
					}
				}

				GUILayout.Label("\n");

				if(GUILayout.Button("Zurück", buttonstyle, GUILayout.Height(Screen.height/10))) 
				{
					listid = 0;
					// Also folds the resolution list so it is closed the next time settings opens.
					showRes = false;

					scrollviewpos = new Vector2(0.0f, 0.0f);
				}
				
				GUILayout.EndScrollView();
			}
			else if(listid == 2)
			{				
				scrollviewpos = GUILayout.BeginScrollView( scrollviewpos, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height));
				
				GUILayout.Box(Credits, boxstyle);
				
				if(GUILayout.Button("Zurück", buttonstyle, GUILayout.Height(Screen.height/10))) 
				{
					listid = 0;

					scrollviewpos = new Vector2(0.0f, 0.0f);
				}
				
				GUILayout.EndScrollView();
			}
			else if(listid == 3)
			{
				GUI.Box(new Rect(Screen.width/8, Screen.height/5, Screen.width/8 * 6, Screen.height/10), "Möchtest du die Welt wirklich löschen?", boxstyle);
				

				if(GUI.Button(new Rect(Screen.width/8, Screen.height/5*3, Screen.width/8 * 2, Screen.height/10), "Ja", buttonstyle))
				{
					// Runs before returning to the main page, whose continue button is shown only
					// while FM.HasSeedFile() is true.
					FM.ResetWorld();
					listid = 0;
				}

				if(GUI.Button(new Rect(Screen.width/8*5, Screen.height/5*3, Screen.width/8 * 2, Screen.height/10), "Nein", buttonstyle))
				{
					listid = 0;
				}
			}
		}
		else
		{
			// Any key ends the intro at once and starts the menu music on this object's
			// AudioSource.
			if(Input.anyKeyDown)
			{
				Loaded = true;

				GetComponent<AudioSource>().Play();
			}
			else
			{
				GetComponent<AudioSource>().Pause();

				// OnGUI runs for several events a frame; the timeline moves on with the repaint only.
				float delta = Event.current.type == EventType.Repaint ? Time.deltaTime : 0;

				// Intro timeline in seconds: before 4.5 alpha rises at fadeSpeed per second, from
				// 4.5 to 6 it falls at twice that, from 6 to 7.5 it rises at twice that, and after
				// 7.5 it falls. With fadeSpeed 0.1 and fadeDir -1, alpha is 0.45 at 4.5 s, 0.15 at
				// 6 s, 0.45 at 7.5 s, and clamps to 0 before 10 s.
				if(wait >= 4.5f)
				{
					if(wait >= 6 && wait <= 7.5f)
					{
						alpha -= fadeDir * fadeSpeed * delta * 2;
						alpha = Mathf.Clamp01(alpha);	
					}
					else
					{
						alpha += fadeDir * fadeSpeed * delta * 2;
						alpha = Mathf.Clamp01(alpha);
					}
				}
				else 
				{
					alpha -= fadeDir * fadeSpeed * delta;
					alpha = Mathf.Clamp01(alpha);
				}
				
				// Only the alpha of GUI.color changes, so the texture keeps its own colors while
				// fading.
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.depth = drawDepth;
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fadeOutTexture);
				
				// After ten seconds of repaints the menu opens as if a key had been pressed.
				if(wait >= 10)
				{
					Loaded = true;

					GetComponent<AudioSource>().Play();
				}
				
				// Advanced after drawing, so the phase checks above use the time before this
				// event.
				wait += delta;
			}
		}
	}

	public int GetResolutionIndex()
	{
		// Returns the index of the first entry in Screen.resolutions matching the current width
		// and height, or -1 if none does.
		for(int i = 0; i < Screen.resolutions.Length; i++)
		{
			if(Screen.width == Screen.resolutions[i].width && Screen.height == Screen.resolutions[i].height)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// fadeIn and fadeOut only set the sign used by the intro fade; they do not change alpha
	/// themselves.
	/// </summary>
	public void fadeIn()
	{fadeDir = -1;}
	
	public void fadeOut()
	{fadeDir = 1;}
}
