/*
 * Runs the menu and the session flow of the game. At startup it loads settings from PlayerPrefs,
 * or writes defaults when there are none, and then fades in the main menu. Each mouse-down is
 * raycast through the menu camera to switch panels, toggle settings or begin a run. Empezamos
 * plays the intro and then sets avance.isControllable, after which Update adds to the score. A
 * crash from avance.crashed or from Escape runs Crash, which saves the best score, resets the
 * balancePoint speeds and, after a delay, calls BackToStart to restore the scene and reopen the
 * menu. The alpha field is shared by the fade coroutines and Update, which copies it onto the
 * curtain material.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public Camera cameraMenu;
	[NonSerialized]
	public static int language;
	public TextMesh lastScore;
	public TextMesh menuText;
	public TextMesh fxText;
	public TextMesh musicaText;
	public TextMesh creditosText;
	public TextMesh crashText;
	public TextMesh dificultadText;
	public TextMesh idiomaText;
	public TextMesh aboutText;
	public TextMesh atrasText;
	public TextMesh salirText;
	public TextMesh moreGamesText;
	public TextMesh reallyExitText;
	public TextMesh scoreText;
	public TextMesh inGameInfoText;
	[NonSerialized]
	public static bool fx = true;
	[NonSerialized]
	public static bool music = true;
	[NonSerialized]
	public static float score;
	public GameObject mainMenu;
	public GameObject options;
	public GameObject exitingObj;
	public GameObject aboutObj;
	public GameObject cortina;
	public GameObject moreGamesObj;
	public GameObject tutorialObj;
	public GameObject inGameObj;
	public GameObject dogStart;
	public GameObject facilIcon;
	public GameObject hardIcon;
	public GameObject adsManager;
	/// <summary>
	/// Seconds before the end of the cat's "start" animation at which avance.cameraStart is set;
	/// control is enabled once this much more time has passed.
	/// </summary>
	public float waitStart = 0.4f;
	public AudioClip runAudio;
	public AudioClip startAudio;
	public AudioClip crashAudio;
	public bool androidPlatform = true;
	/// <summary>
	/// Curtain opacity, where 1 is fully black; FadeIn lowers it, FadeOut raises it, and Update
	/// applies it only while the run is not controllable.
	/// </summary>
	float alpha = 1;
	AudioSource musicAudio;
	/// <summary>
	/// Holds 1, 2 or 3 after Start; a stored 0 means no saved value yet.
	/// </summary>
	int dificulty;
	GameObject tutorial;
	GameObject moreGames;
	GameObject doggy;
	Transform catShadow;
	/// <summary>
	/// Set by the pause button; while it is true, Escape resumes play instead of exiting or
	/// crashing.
	/// </summary>
	bool paused;
	
	public virtual void Start()
	{
		// The object needs at least two AudioSource components; the one at index 1 plays the
		// music.
		Component[] components = this.GetComponents(typeof(AudioSource));
		musicAudio = (AudioSource) components[1];
		doggy = GameObject.Find("Doggy");
		GameObject.Find("ChainCrack").renderer.enabled = false;
		GameObject.Find("catRotation").transform.position = new Vector3(0.23f, 0, 0.59f);
		// Stores the player's start pose on this object; BackToStart copies the position and
		// rotation back from here.
		this.transform.position = GameObject.Find("player").transform.position;
		// Multi-core devices use the projector shadow and others use CatShadowLow; the unused one
		// is deactivated, and catShadow keeps the chosen one so later code can reposition it.
		if (SystemInfo.processorCount > 1)
		{
			catShadow = GameObject.Find("Blob Shadow Projector").transform;
			catShadow.position = new Vector3(-0.12f, 0.75f, 0.54f);
			GameObject.Find("CatShadowLow").SetActive(false);
		}
		else
		{
			catShadow = GameObject.Find("CatShadowLow").transform;
			catShadow.position = new Vector3(-0.12f, 0.013f, 0.6f);
			GameObject.Find("Blob Shadow Projector").SetActive(false);
		}
		GameObject.Find("CatShield").renderer.enabled = false;
		language = PlayerPrefs.GetInt("language");
		cortina.SetActive(true);
		DeactivateAll();
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 is treated as a first launch and a
		// default is written for every setting.
		dificulty = PlayerPrefs.GetInt("dificulty");
		if (dificulty == 0)
		{
			language = 2;
			dificulty = 2;
			music = true;
			fx = true;
			PlayerPrefs.SetInt("fx", 1);
			PlayerPrefs.SetInt("language", 1);
			PlayerPrefs.SetInt("dificulty", 2);
			PlayerPrefs.SetInt("music", 1);
		}
		else if (dificulty == 1)
		{
			doggy.SetActive(false);
			facilIcon.SetActive(true);
			GameObject.Find("CamTarget").collider.enabled = false;
		}
		else if (dificulty == 3)
		{
			hardIcon.SetActive(true);
		}
		else
		{
			facilIcon.SetActive(false);
		}
		if (PlayerPrefs.GetInt("fx") == 0)
		{
			fx = false;
		}
		else
		{
			fx = true;
		}
		if (PlayerPrefs.GetInt("music") == 0)
		{
			music = false;
		}
		else
		{
			music = true;
			musicAudio.Play();
		}
		// The curtain is active and alpha starts at 1, so the menu appears out of black.
		MenuTextLanguageSelection();
		this.StartCoroutine_Auto(FadeIn(1.5f));
		mainMenu.SetActive(true);
	}
	
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.StartCoroutine_Auto(checkClick());
		}
		// When not controllable, the game is in the menu or the intro: the curtain follows alpha
		// and the prompt blinks.
		if (avance.isControllable == false)
		{
			cortina.renderer.material.color = new Color(0, 0, 0, alpha);
			BlinkingText();
		}
		else
		{
			// The score grows by 0.09 per second, or 0.17 with power-up effect 3; ten normal
			// seconds give 0.9, displayed as "9".
			if (CrashObj.powerUpEffect != 3)
			{
				score += Time.deltaTime * 0.09f;
			}
			else
			{
				score += Time.deltaTime * 0.17f;
			}
			scoreText.text = "Score: " + (score * 10).ToString("F0");
			// Crash clears isControllable before its first yield, so the next frame takes the menu
			// branch and Crash is not started again.
			if (avance.crashed)
			{
				this.StartCoroutine_Auto(Crash());
			}
			// Power-up effects 1 to 3 have labels; any other value clears the label.
			if (CrashObj.powerUpEffect == 1)
			{
				inGameInfoText.text = "No Dog";
			}
			else if (CrashObj.powerUpEffect == 2)
			{
				inGameInfoText.text = "Invulnerable";
			}
			else if (CrashObj.powerUpEffect == 3)
			{
				inGameInfoText.text = "Super Speed";
			}
			else
			{
				inGameInfoText.text = string.Empty;
			}
		}
		// On the menu, Escape opens the exit confirmation; while paused, it resumes; during a run,
		// it ends the run through the crash path.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (avance.isControllable == false && !paused)
			{
				Exiting();
			}
			else if (paused)
			{
				paused = false;
				Time.timeScale = 1;
				avance.isControllable = true;
				crashText.text = string.Empty;
			}
			else if (avance.isControllable)
			{
				avance.crashed = true;
				this.StartCoroutine_Auto(Crash());
			}
		}
	}
	
	/// <summary>
	/// Runs synchronously up to its first yield. The best-score check compares score×10 with the
	/// stored integer; for example, a score of 12.34 gives 123.4 &gt; 100, so (int)124.4 = 124 is
	/// stored.
	/// </summary>
	public virtual IEnumerator Crash()
	{
		if (Application.isEditor == false)
		{
			adsManager.SendMessage("ShowAdd");
		}
		audio.Stop();
		if (fx)
		{
			audio.PlayOneShot(crashAudio);
		}
		this.StartCoroutine_Auto(FadeOut(0.6f));
		if (score * 10 > PlayerPrefs.GetInt("bestScore"))
		{
			PlayerPrefs.SetInt("bestScore", (int) (score * 10 + 1));
		}
		inGameObj.SetActive(false);
		// DeadTexts picks a message only while isControllable is still true, so it must run before
		// the flag is cleared on the following lines.
		DeadTexts();
		avance.cameraStart = false;
		avance.isControllable = false;
		CrashObj.powerUpEffect = 0;
		balancePoint.incSpeed = 0;
		// Difficulties 2 and 3 restart at 1.25 and difficulty 1 at 1.1, the same values the
		// difficulty button sets.
		if (dificulty > 1)
		{
			balancePoint.inicialSpeed = 1.25f;
		}
		else
		{
			balancePoint.inicialSpeed = 1.1f;
		}
		balancePoint.catSpeed = balancePoint.inicialSpeed;
		balancePoint.dogSpeed = balancePoint.inicialSpeed;
		GameObject.Find("CatShield").renderer.enabled = false;
		// The 1.5 s wait lets the 0.6 s fade-out finish before the scene is reset.
		yield return new WaitForSeconds(1.5f);
		BackToStart();
	}
	
	/// <summary>
	/// Returns the scene to its menu state: it restores the player pose, animations and start
	/// collider, removes spawned objects, zeroes the score and fades the main menu in.
	/// avance.crashed is cleared last.
	/// </summary>
	public virtual void BackToStart()
	{
		GameObject.Find("player").transform.position = this.transform.position;
		GameObject.Find("player").transform.rotation = this.transform.rotation;
		GameObject.Find("CatAnim").animation.Play("idle");
		GameObject.Find("catRotation").transform.position = new Vector3(0.23f, 0, 0.59f);
		GameObject.Find("DecoCreatorStart").collider.enabled = true;
		dogStart.SetActive(true);
		dogStart.animation.Play("idle");
		// DeactivateAll refreshes the texts while score still holds the finished run, so lastScore
		// shows that run's score; score is zeroed only afterwards.
		DeactivateAll();
		DestroyInstances();
		if (SystemInfo.processorCount > 1)
		{
			catShadow.position = new Vector3(-0.12f, 0.75f, 0.54f);
		}
		else
		{
			catShadow.position = new Vector3(-0.12f, 0.013f, 0.6f);
		}
		score = 0;
		this.StartCoroutine_Auto(FadeIn(1.1f));
		mainMenu.SetActive(true);
		avance.crashed = false;
	}
	
	/// <summary>
	/// Each frame lowers alpha by deltaTime/duration until the duration has passed or alpha goes
	/// below 0; for 1.5 s at 60 fps, that is about 0.011 per frame.
	/// </summary>
	public virtual IEnumerator FadeIn(float duration)
	{
		float i = 0;
		while (i < duration && alpha >= 0)
		{
			alpha -= Time.deltaTime / duration;
			i += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Mirrors FadeIn upward; starting from about 0, alpha reaches about 1 after the given
	/// duration.
	/// </summary>
	public virtual IEnumerator FadeOut(float duration)
	{
		float i = 0;
		while (i < duration && alpha <= 1)
		{
			alpha += Time.deltaTime / duration;
			i += Time.deltaTime;
			yield return null;
		}
	}
	
	public virtual void BlinkingText()
	{
		// PingPong moves the alpha 0→1→0, one full cycle every 2/1.3 ≈ 1.54 s.
		float ping = Mathf.PingPong(Time.time * 1.3f, 1);
		Color color = menuText.color;
		color.a = ping;
		menuText.color = color;
	}
	
	public virtual void Exiting()
	{
		DeactivateAll();
		exitingObj.SetActive(true);
	}
	
	/// <summary>
	/// Removes every object tagged destroyOnCrash or powerUp that exists at the moment of the call.
	/// </summary>
	public virtual void DestroyInstances()
	{
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("destroyOnCrash");
		for (int i = 0; i < spawned.Length; i++)
		{
			UnityEngine.Object.Destroy(spawned[i]);
		}
		GameObject[] powerUps = GameObject.FindGameObjectsWithTag("powerUp");
		for (int j = 0; j < powerUps.Length; j++)
		{
			UnityEngine.Object.Destroy(powerUps[j]);
		}
	}
	
	/// <summary>
	/// Start sequence: it resets the decoCreator angles and plays the start animations and sounds.
	/// It waits until waitStart seconds before the cat's "start" clip ends, sets cameraStart, waits
	/// waitStart more, then enables control. With a 2.0 s clip and waitStart 0.4, the camera starts
	/// at 1.6 s, control begins at 2.0 s and the start dog is hidden at 4.5 s.
	/// </summary>
	public virtual IEnumerator Empezamos()
	{
		DeactivateAll();
		decoCreator.angleZ = 0;
		decoCreator.angleBuffer = 0;
		if (Application.isEditor == false)
		{
			adsManager.SendMessage("HideAdd");
		}
		GameObject.Find("ChainCrack").renderer.enabled = true;
		GameObject.Find("CatAnim").animation.CrossFade("start", 0.4f);
		dogStart.animation.CrossFade("start", 0.4f);
		if (fx)
		{
			audio.PlayOneShot(startAudio);
		}
		inGameObj.SetActive(true);
		if (fx)
		{
			audio.clip = runAudio;
			audio.Play();
		}
		yield return new WaitForSeconds(GameObject.Find("CatAnim").animation["start"].length - waitStart);
		avance.cameraStart = true;
		GameObject.Find("ChainCrack").renderer.enabled = false;
		yield return new WaitForSeconds(waitStart);
		// Moves the shadow to its running position, with one position for each of the two shadow
		// variants chosen in Start.
		if (SystemInfo.processorCount > 1)
		{
			catShadow.position = new Vector3(0.18f, 1.05f, 0.59f);
		}
		else
		{
			catShadow.position = new Vector3(0.16f, 0.013f, 0.6f);
		}
		avance.isControllable = true;
		yield return new WaitForSeconds(2.5f);
		dogStart.SetActive(false);
	}
	
	/// <summary>
	/// Hides every panel and destroys any tutorial or more-games instance; callers then activate
	/// the one panel they want. Because it also refreshes all texts, it clears crashText.
	/// </summary>
	public virtual void DeactivateAll()
	{
		MenuTextLanguageSelection();
		if (this.tutorial)
		{
			UnityEngine.Object.Destroy(this.tutorial);
		}
		if (moreGames)
		{
			UnityEngine.Object.Destroy(moreGames);
		}
		inGameInfoText.text = string.Empty;
		mainMenu.SetActive(false);
		aboutObj.SetActive(false);
		options.SetActive(false);
		exitingObj.SetActive(false);
		inGameObj.SetActive(false);
	}
	
	public virtual void MenuTextLanguageSelection()
	{
		// Cleared on every call, so any panel switch removes the crash or "Paused" message.
		crashText.text = string.Empty;
		if (language == 0)
		{
			menuText.text = "Tocar para\nJugar";
			idiomaText.text = "Spanish";
			aboutText.text = "Creditos";
			atrasText.text = "Atras";
			salirText.text = "Salir";
			lastScore.text = "Ultima: " + (score * 10).ToString("F0") + "\nMejor: " + PlayerPrefs.GetInt("bestScore");
			moreGamesText.text = "Mas juegos";
			reallyExitText.text = "Seguro que\nquieres salir?\n\n\n  SI       NO";
			// Difficulty 3 shows as hard and 2 as medium; any other value shows as easy.
			if (dificulty == 3)
			{
				dificultadText.text = "Dificil";
			}
			else if (dificulty == 2)
			{
				dificultadText.text = "Medio";
			}
			else
			{
				dificultadText.text = "Facil";
			}
			if (PlayerPrefs.GetInt("fx") == 0)
			{
				fxText.text = "Efectos Off";
			}
			else
			{
				fxText.text = "Efectos On";
			}
			if (PlayerPrefs.GetInt("music") == 0)
			{
				musicaText.text = "Musica Off";
			}
			else
			{
				musicaText.text = "Musica On";
			}
			creditosText.text = "Concept-Modeling-Programing:\nMivinex Norrono\nMusic:\nhttp://music.example/people/composer\nThanks to: \nmy family and friends,\nand specially to Anna Berg,\nLuis Moreno, Otto Berg, Pablo R\nMarco Vidal";
		}
		else
		{
			menuText.text = "Touch to\nPlay";
			idiomaText.text = "English";
			aboutText.text = "About";
			atrasText.text = "Back";
			salirText.text = "Exit";
			lastScore.text = "Last: " + (score * 10).ToString("F0") + "\nBest: " + PlayerPrefs.GetInt("bestScore");
			moreGamesText.text = "More Games";
			reallyExitText.text = "Are you sure\nyou want to\nexit?\n\n YES     NO";
			if (dificulty == 3)
			{
				dificultadText.text = "Hard";
			}
			else if (dificulty == 2)
			{
				dificultadText.text = "Medium";
			}
			else
			{
				dificultadText.text = "Easy";
			}
			if (PlayerPrefs.GetInt("fx") == 0)
			{
				fxText.text = "Sounds Off";
			}
			else
			{
				fxText.text = "Sounds On";
			}
			if (PlayerPrefs.GetInt("music") == 0)
			{
				musicaText.text = "Music Off";
			}
			else
			{
				musicaText.text = "Music On";
			}
			creditosText.text = "Concept-Modeling-Programing:\nMivinex Norrono\nMusic:\nhttp://music.example/people/composer\nThanks to: \nmy family and friends,\nand specially to Anna Berg,\nLuis Moreno, Otto Berg, Pablo R\nMarco Vidal";
		}
	}
	
	public virtual void DeadTexts()
	{
		if (avance.isControllable)
		{
			// The integer overload of Random.Range excludes its maximum, so num is 1 to 12, and
			// each value picks one message in each language.
			int num = UnityEngine.Random.Range(1, 13);
			if (language == 0)
			{
				if (num <= 1)
				{
					crashText.text = "Los gatos tienen siete vidas, o no?";
				}
				else if (num == 2)
				{
					crashText.text = "La curiosidad mato al gato";
				}
				else if (num == 3)
				{
					crashText.text = "Intenta no estamparte\ncon las cosas de\nla casa";
				}
				else if (num == 4)
				{
					crashText.text = "No te preocupes\nla proxima ira mejor";
				}
				else if (num == 5)
				{
					crashText.text = "Te la has dao mu tocha!";
				}
				else if (num == 6)
				{
					crashText.text = "Meeeoowww, eso ha dolido";
				}
				else if (num == 7)
				{
					crashText.text = "Ohh!\neres un gatito blandito";
				}
				else if (num == 8)
				{
					crashText.text = "Niam! Niam! Niam!";
				}
				else if (num == 9)
				{
					crashText.text = "El mejor momento es el\nque pasas con tu gato";
				}
				else if (num == 10)
				{
					crashText.text = "Cada vida deberia tener\nsiete gatos";
				}
				else if (num == 11)
				{
					crashText.text = "Me parecio ver un lindo gatito!";
				}
				else if (num == 12)
				{
					crashText.text = "No le des esa alegria\n al perro";
				}
			}
			else
			{
				if (num <= 1)
				{
					crashText.text = "Every cat has nine lives!";
				}
				else if (num == 2)
				{
					crashText.text = "Curiosity killed the Cat";
				}
				else if (num == 3)
				{
					crashText.text = "Try not to crash\nwith the things in\nthe house";
				}
				else if (num == 4)
				{
					crashText.text = "Don't worry\nnext time will be better";
				}
				else if (num == 5)
				{
					crashText.text = "You crash like a pro!";
				}
				else if (num == 6)
				{
					crashText.text = "Meeooww, that hurts";
				}
				else if (num == 7)
				{
					crashText.text = "Ohh!\nare you a soft kitty?";
				}
				else if (num == 8)
				{
					crashText.text = "Niam! Niam! Niam!";
				}
				else if (num == 9)
				{
					crashText.text = "Time spent with cats\nis never wasted";
				}
				else if (num == 10)
				{
					crashText.text = "Every live should\nhave nine cats";
				}
				else if (num == 11)
				{
					crashText.text = "It's very hard to be\npolite if you're a cat";
				}
				else if (num == 12)
				{
					crashText.text = "Don't let the dog be\nhappier that you!";
				}
			}
		}
	}
	
	/// <summary>
	/// Started on each mouse-down; it acts on the name of the object the ray hits. Settings buttons
	/// are scaled up, the code waits 0.07 s and applies the change, then resets the scale to 0.216
	/// as press feedback.
	/// </summary>
	public virtual IEnumerator checkClick()
	{
		Ray ray = cameraMenu.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			if (hit.transform.name == "exit")
			{
				// The 0.3 s delay before quitting lets the click register visibly.
				yield return new WaitForSeconds(0.3f);
				Application.Quit();
			}
			if (hit.transform.name == "start")
			{
				this.StartCoroutine_Auto(Empezamos());
			}
			if (hit.transform.name == "reallyExit")
			{
				Exiting();
			}
			if (hit.transform.name == "FxOn")
			{
				hit.transform.localScale = new Vector3(0.24f, 0.05f, 0.04f);
				yield return new WaitForSeconds(0.07f);
				if (fx == false)
				{
					fx = true;
					PlayerPrefs.SetInt("fx", 1);
				}
				else
				{
					fx = false;
					PlayerPrefs.SetInt("fx", 0);
				}
				MenuTextLanguageSelection();
				hit.transform.localScale = new Vector3(0.216f, 0.05f, 0.04f);
			}
			if (hit.transform.name == "musica")
			{
				hit.transform.localScale = new Vector3(0.24f, 0.05f, 0.04f);
				yield return new WaitForSeconds(0.07f);
				if (music == false)
				{
					music = true;
					musicAudio.Play();
					PlayerPrefs.SetInt("music", 1);
				}
				else
				{
					music = false;
					musicAudio.Stop();
					PlayerPrefs.SetInt("music", 0);
				}
				MenuTextLanguageSelection();
				hit.transform.localScale = new Vector3(0.216f, 0.05f, 0.04f);
			}
			if (hit.transform.name == "dificulty")
			{
				hit.transform.localScale = new Vector3(0.24f, 0.05f, 0.04f);
				yield return new WaitForSeconds(0.07f);
				// Cycles the difficulty 1 (or lower) → 2 → 3 → 1. Leaving 1 re-enables the dog and
				// the CamTarget collider, and going to 1 disables them; each step sends
				// ControlDificulty to the player.
				if (dificulty <= 1)
				{
					PlayerPrefs.SetInt("dificulty", 2);
					GameObject.Find("player").SendMessage("ControlDificulty");
					doggy.SetActive(true);
					facilIcon.SetActive(false);
					GameObject.Find("CamTarget").collider.enabled = true;
					dificulty = 2;
					balancePoint.inicialSpeed = 1.25f;
				}
				else if (dificulty == 2)
				{
					dificulty = 3;
					hardIcon.SetActive(true);
					PlayerPrefs.SetInt("dificulty", 3);
					GameObject.Find("player").SendMessage("ControlDificulty");
				}
				else
				{
					dificulty = 1;
					PlayerPrefs.SetInt("dificulty", 1);
					doggy.SetActive(false);
					facilIcon.SetActive(true);
					hardIcon.SetActive(false);
					balancePoint.inicialSpeed = 1.1f;
					GameObject.Find("player").SendMessage("ControlDificulty");
					GameObject.Find("CamTarget").collider.enabled = false;
				}
				MenuTextLanguageSelection();
				hit.transform.localScale = new Vector3(0.216f, 0.05f, 0.04f);
			}
			if (hit.transform.name == "idioma")
			{
				hit.transform.localScale = new Vector3(0.24f, 0.05f, 0.04f);
				yield return new WaitForSeconds(0.07f);
				// Toggles between 0 and 1; any stored nonzero value, including 2, becomes 0.
				if (language == 0)
				{
					PlayerPrefs.SetInt("language", 1);
					language = 1;
				}
				else
				{
					PlayerPrefs.SetInt("language", 0);
					language = 0;
				}
				MenuTextLanguageSelection();
				hit.transform.localScale = new Vector3(0.216f, 0.05f, 0.04f);
			}
			if (hit.transform.name == "speedUp")
			{
				// Each click changes inicialSpeed by 0.05; Crash later sets it back to the
				// difficulty default.
				hit.transform.localScale = hit.transform.localScale + new Vector3(0.05f, 0.05f, 0.05f);
				yield return new WaitForSeconds(0.07f);
				balancePoint.inicialSpeed += 0.05f;
				MenuTextLanguageSelection();
				hit.transform.localScale = hit.transform.localScale - new Vector3(0.05f, 0.05f, 0.05f);
			}
			if (hit.transform.name == "speedDown")
			{
				hit.transform.localScale = hit.transform.localScale + new Vector3(0.05f, 0.05f, 0.05f);
				yield return new WaitForSeconds(0.07f);
				balancePoint.inicialSpeed -= 0.05f;
				MenuTextLanguageSelection();
				hit.transform.localScale = hit.transform.localScale - new Vector3(0.05f, 0.05f, 0.05f);
			}
			if (hit.transform.name == "back")
			{
				DeactivateAll();
				mainMenu.SetActive(true);
			}
			if (hit.transform.name == "options")
			{
				DeactivateAll();
				options.SetActive(true);
			}
			// Pausing uses a near-zero timeScale rather than 0, and clearing isControllable stops
			// the score from growing in Update.
			if (hit.transform.name == "pause")
			{
				if (paused == false)
				{
					paused = true;
					Time.timeScale = 0.0002f;
					avance.isControllable = false;
					crashText.text = "Paused";
				}
				else
				{
					paused = false;
					Time.timeScale = 1;
					avance.isControllable = true;
					crashText.text = string.Empty;
				}
			}
			if (hit.transform.name == "about")
			{
				DeactivateAll();
				aboutObj.SetActive(true);
			}
			// The instance is kept in moreGames so the next DeactivateAll destroys it.
			if (hit.transform.name == "masJuegos")
			{
				DeactivateAll();
				moreGames = (GameObject) UnityEngine.Object.Instantiate(moreGamesObj, this.transform.position, this.transform.rotation);
			}
			if (hit.transform.name == "tutorial")
			{
				this.StartCoroutine_Auto(TutorialHere());
			}
		}
	}
	
	/// <summary>
	/// Shows the tutorial for 8.5 s and then returns to the main menu. If the instance was already
	/// destroyed, for example by DeactivateAll when another panel opened, the menu is left as it
	/// is.
	/// </summary>
	public virtual IEnumerator TutorialHere()
	{
		DeactivateAll();
		GameObject shown = this.tutorial = (GameObject) UnityEngine.Object.Instantiate(tutorialObj, this.transform.position, this.transform.rotation);
		yield return new WaitForSeconds(8.5f);
		if (shown)
		{
			UnityEngine.Object.Destroy(this.tutorial);
			DeactivateAll();
			mainMenu.SetActive(true);
		}
	}
}
