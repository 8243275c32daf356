/*
 * Runs the in-race HUD. Start registers the component as Globals._inGameGui, caches labels, reads
 * RaceData from the object tagged WaypointMaster, shows the place panel or the time panel by race
 * type, and fades the pre-race flash. Update tilts the HUD with the player's roll and speed and
 * handles the level-skip and pause keys. It also eases Time.timeScale toward 0 when paused, 0.1 in
 * slow motion and 1 otherwise, and refreshes the time, lap, nitro, damage and position labels.
 * startCountDown starts the race after a countdown, and other methods show notifications, play
 * sounds and turn the nitro lines.
 */
using UnityEngine;
using System.Collections;

public class inGameGui : MonoBehaviour {
	
	/// <summary>
	/// Keys for playSFX, which maps each one to a single clip at a fixed volume.
	/// </summary>
	public enum sfxEnum
	{
		notification,
		countdown,
		lostrace,
		repair,
		nitro
	}
	
	protected RaceData _raceData;
	public gpsMinimap _gps;
	public spdMeter _spdMeter;
	public Transform gameGuiHolder;
	public Transform predRaceHolder;
	
	/// <summary>
	/// Filled in Start from the matching public Transforms; each stays null if its Transform is
	/// unassigned.
	/// </summary>
	protected UILabel _lblTime;
	protected UILabel _lblLapTime;
	protected UILabel _lblBest;
	protected UILabel _lblPos;
	protected UILabel _lblPosSuf;
	protected UILabel _lblPosTotal;
	protected UILabel _lblDamage;
	protected UILabel _lblPlayerLap;
	protected UILabel _lblPlayerTime;
	protected UILabel _lblNitro;

	public UISprite DamageBg;
	
	public Transform lblTime;
	public Transform lblLapTime;
	public Transform lblBest;
	public Transform lblPos;
	public Transform lblPosSuf;
	public Transform lblPosTotal;
	public Transform lblDamage;
	public Transform lblPlayerLap;
	public Transform lblPlayerTime;
	public Transform lblNitro;
	

	public AudioClip sndCountdown;
	public AudioClip sndNotification;
	public AudioClip sndWiner;
	public AudioClip sndLooser;
	public AudioClip sndPickupNitro;
	public AudioClip sndPickupRepair;
	
	public Transform nitroBar; 
	public Transform _inGameMenu;
    public Transform _inGameGUI;
    public Transform _predraceScreen;
	private Transform _anchor;
	
	private AudioSource _audioSrc;
	private Transform nitroLines;
	
	private bool canUpdate = false;

	/// <summary>
	/// Eased every frame in Update, clamped to 0–100, and written to Time.timeScale.
	/// </summary>
	public float timeScl = 1f;
	private bool paused = false;
	
	public float deltaT = 0;
	public bool Pause = false;

    /// <summary>
    /// Real seconds since the previous Update, taken from realtimeSinceStartup, so the easing keeps
    /// moving even while Time.timeScale is 0 and Time.deltaTime would be 0.
    /// </summary>
    public float localDeltaT = 0;
    private float lastLocalDeltaT = 0;

	private Transform menupause;
	private TextMesh txtLap;
	private TextMesh txtLap_sh;
	private TextMesh txtPos;
	private TextMesh txtPos_sh;
	private TextMesh txtTmeLap;
	private TextMesh txtTmeLap_sh;
	private TextMesh txtTmeRace;
	private TextMesh txtTmeRace_sh;
	
	// Use this for initialization
	void Start () {
        Debug.Log("InGameGUI Start");
		Globals._inGameGui = this;
		_audioSrc = GetComponent<AudioSource>();

        GameObject.Find("_InGameGUI/Camera/Anchor/PredRace/RaceInfo").GetComponent<UILabel>().text = Globals.raceInfo;

	    // Seeds the real-time clock so the first Update's localDeltaT covers only the time since
	    // Start.
	    lastLocalDeltaT = Time.realtimeSinceStartup;

		if(lblTime)
			_lblTime = lblTime.GetComponent<UILabel>();
        // Placeholder text until Update writes the player's race time.
        if (_lblTime) _lblTime.text = "--:--:--";

        if (lblLapTime)
			_lblLapTime = lblLapTime.GetComponent<UILabel>();

        if (lblBest)
			_lblBest = lblBest.GetComponent<UILabel>();

        if (lblPos)
			_lblPos = lblPos.GetComponent<UILabel>();

        if (lblPosSuf)
			_lblPosSuf = lblPosSuf.GetComponent<UILabel>();

        if (lblPosTotal)
			_lblPosTotal = lblPosTotal.GetComponent<UILabel>();

        if (lblDamage)
			_lblDamage = lblDamage.GetComponent<UILabel>();

        if (lblPlayerLap)
			_lblPlayerLap = lblPlayerLap.GetComponent<UILabel>();

        if (lblPlayerTime)
			_lblPlayerTime = lblPlayerTime.GetComponent<UILabel>();

        if (lblNitro)
			_lblNitro = lblNitro.GetComponent<UILabel>();

		// RaceData must exist on an object tagged WaypointMaster; the rest of Start and every
		// Update dereference it.
		_raceData = GameObject.FindGameObjectWithTag("WaypointMaster").GetComponent<RaceData>();
		
		_anchor = transform.FindChild("Camera").FindChild("Anchor");
		
		// Shows the race's starting time; in time trials Update then rewrites it every frame.
		_lblPlayerTime.text = MathExt.formatTime( _raceData.raceTime );
		
		// Enable and disable info depende on game mode
		if (_raceData.raceType == RaceData.RaceType.TimeTrial)
		{
			GameObject.Find("_InGameGUI/Camera/Anchor/InGame/Place").SetActive(false);
			GameObject.Find("_InGameGUI/Camera/Anchor/InGame/Time").SetActive(true);
		}
		else
		{
			GameObject.Find("_InGameGUI/Camera/Anchor/InGame/Place").SetActive(true);
			GameObject.Find("_InGameGUI/Camera/Anchor/InGame/Time").SetActive(false);
		}
		
		StartCoroutine(fadeOut(GameObject.Find("_InGameGUI/Camera/Anchor/PredRace/flash").GetComponent<UISprite>(), 1f));
		nitroLines = transform.FindChild("Camera/Anchor/NitroFx/lines");
		canUpdate = true;
	}
	
	/// <summary>
	/// Moves the sprite to the origin, sets alpha to 1, then lowers alpha by Time.deltaTime each
	/// frame, so it fades in about one second of game time and stalls while timeScale is 0.
	/// </summary>
	IEnumerator fadeOut(UISprite spr, float t)
	{
		spr.transform.localPosition = Vector3.zero;
		
		Color c = spr.color;
		c.a = 1;
		while (c.a>0)
		{
			yield return null;
			c.a -= Time.deltaTime;
			spr.color = c;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!Globals.playerFinished)
		{
			// The tilt follows the player's roll. For example, 350° becomes -10, halves to -5,
			// clamps to -4, then is scaled by forward speed / 45, giving -8 at speed 90 and 0 at
			// rest.
			float t = _raceData.players[0].transform.localEulerAngles.z;
			if (t > 180)
				t -= 360;
			
			t = t * 0.5f;
			t = Mathf.Clamp(t, -4, 4);
			
			t = t * Mathf.Abs(_raceData.players[0].forwardSpeed / 45);
			
			_anchor.localEulerAngles = new Vector3(0, 0, t);
		}
		else
		{
			// After the finish the HUD is held level.
			_anchor.localEulerAngles = Vector3.zero;
		}



        localDeltaT = Time.realtimeSinceStartup - lastLocalDeltaT;
        lastLocalDeltaT = Time.realtimeSinceStartup;

        if (Input.GetKeyDown(KeyCode.B))
            _raceData.players[0].is_player = !_raceData.players[0].is_player;
        // F1 or SkipKey moves up one level through LoadingScreen, but only below level 9. SkipKey
        // is cleared only when the skip happens, so at level 9 it stays set.
        if (Input.GetKeyDown(KeyCode.F1) || UniversalInput.SkipKey)
        {
            if (Globals.level < 9)
            {
                UniversalInput.SkipKey = false;
                Globals.level = Globals.level + 1;
                Application.LoadLevel("LoadingScreen");
            }
        }
        // F2 or PrevKey goes back one level, and only when the level is above 1.
        if (Input.GetKeyDown(KeyCode.F2) || UniversalInput.PrevKey)
        {
            if (Globals.level > 1)
            {
                UniversalInput.PrevKey = false;
                Globals.level--;
                Application.LoadLevel("LoadingScreen");
            }
        }
		// Pause game
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("p") || UniversalInput.PauseKey)
        {
			// The pause toggles only while the race is on and the player has not finished;
			// otherwise PauseKey stays set.
			if(Globals.raceIsOn && !Globals.playerFinished)
			{
                UniversalInput.PauseKey = false;
                if(Globals.paused())
					Globals.unpause(false);
				else
					Globals.pause();
			}
		}
        
		// Time transition during pause
        if (Globals.paused())
        {
            // Pausing lowers timeScl at five times real elapsed time, so from 1 it reaches 0 in
            // about 0.2 s. Meanwhile the menu's z runs from -1 at timeScl 1 to 1026 at timeScl 0.
            if (timeScl > 0)
                timeScl -= localDeltaT * 5;
            else
                timeScl = 0;

            Vector3 localPos = _inGameMenu.localPosition;
            localPos.z = -1 + (1 - timeScl) * 1027;
            _inGameMenu.localPosition = localPos;
        }
        else if (Globals.slomo)
        {
            // Slow motion raises timeScl toward 0.1 at the same rate, or drops it straight to 0.1
            // when it is above that.
            if (timeScl < .1f)
				timeScl += localDeltaT*5;
			else
                timeScl = .1f;
        }
        else
        {
            // Outside pause and slow motion, any value below 1 snaps straight back to 1 and the
            // menu returns to z -1.
            if (timeScl < 1)
            {
                timeScl = 1;
                _inGameMenu.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                timeScl = 1;
            }
        }

        deltaT = Time.fixedDeltaTime;
        // Clamped before it is applied, because the pause step can take timeScl below zero.
        timeScl = timeScl < 0 ? 0 : timeScl;
        timeScl = timeScl > 100 ? 100 : timeScl;
		Time.timeScale = timeScl;
        Pause = paused;
		
        _lblPosTotal.text = "/" + Globals.numberOfPlayers;

        if (_raceData == null)
        {
            Debug.Log("_raceData NULL");
        }
        if (_raceData.players[0] == null)
        {
            Debug.Log("_raceData.players[0] NULL");
        }
        if (_raceData.players[0].pData == null)
        {
            Debug.Log("_raceData.players[0].pData NULL");
        }
        if (MathExt.formatTime(_raceData.players[0].pData.raceTime) == null)
        {
            Debug.Log("MathExt.formatTime(_raceData.players[0].pData.raceTime) NULL");
        }


		_lblTime.text = MathExt.formatTime(_raceData.players[0].pData.raceTime);
		
		_lblNitro.text = "Nitro: " + Mathf.FloorToInt(_raceData.players[0].nitro) + "%";
		
		_lblLapTime.text = MathExt.formatTime(_raceData.players[0].pData.lapTime);
		
		_lblBest.text = MathExt.formatTime(_raceData.players[0].pData.bestLap);
		
		_lblDamage.text = Mathf.FloorToInt(_raceData.players[0].damage) + "%";
		
		// Damage 0 gives green, 100 gives red and 50 an even mix; Color.Lerp clamps its factor, so
		// values above 100 stay red.
		DamageBg.color = Color.Lerp(Color.green, Color.red, _raceData.players[0].damage / 100);
		
		int lap = _raceData.players[0].pData.lap;
		
		// The shown lap is kept within 1 to Globals.numberOfLaps, so lap 0 shows as 1 and any
		// value past the last lap shows the last. The total shown comes from
		// _raceData.numberOfLaps.
		if (lap < 1)	
			lap = 1;
		if (lap > Globals.numberOfLaps) 
			lap = Globals.numberOfLaps;
		
		if (_lblPlayerLap)
			_lblPlayerLap.text = "Lap "+lap+"/"+_raceData.numberOfLaps;
		
		if (_raceData.raceType == RaceData.RaceType.TimeTrial)
		{
			// In time trials the label turns red once raceTime is 15 or less, and nothing here
			// turns it back.
			float time = _raceData.raceTime;
			if (time <= 15)
			{
				_lblPlayerTime.color = Color.red;
			}
			
			_lblPlayerTime.text = MathExt.formatTime(time);
		}
		else
		{
			// positions[0] is the player's place. 1, 2 and 3 get st, nd and rd, and any other
			// value gets th, e.g. 4 becomes 4th.
			_lblPos.text = _raceData.positions[0].ToString();
			
			switch (_raceData.positions[0])
			{
				case 1:
					_lblPosSuf.text = "st";
					break;
				case 2:
					_lblPosSuf.text = "nd";
					break;
				case 3:
					_lblPosSuf.text = "rd";
					break;
				default:
					_lblPosSuf.text = "th";
					break;
			}
		}
	}
	
	/// <summary>
	/// Puts the pre-race holder at z -1 and the in-game holder at z 1026. The coroutine is started
	/// by name, so StopCoroutine with that name can cancel it.
	/// </summary>
	public void startCountDown()
	{
		Globals.introCameraView = false;
		
		predRaceHolder.localPosition = new Vector3(0, 0, -1);
		gameGuiHolder.localPosition = new Vector3(0, 0, 1026);
		StartCoroutine("StartCounting");
		
	}
	
	
	/// <summary>
	/// After 0.5 s it plays the countdown sound and animation, and 3 s later it sets raceIsOn and
	/// calls Globals.startRace. Both waits use scaled time.
	/// </summary>
	IEnumerator StartCounting()
	{
        yield return new WaitForSeconds(0.5f);
        playSFX(sfxEnum.countdown);
        GameObject.Find("_InGameGUI/Camera/Anchor/Countdown").animation.Play();
        yield return new WaitForSeconds(3);
		Globals.raceIsOn = true;
		Globals.startRace();
	}
	
	/// <summary>
	/// Looks up the notification by path on each call and sets its child Label's text and colour.
	/// Stopping the animation before playing it restarts it from the start. Sound plays only when
	/// playSound is true and sound is enabled.
	/// </summary>
	public void DisplayNotification(string nText, Color txtcolor, bool playSound = true)
	{
		GameObject go = GameObject.Find("_InGameGUI/Camera/Anchor/Notification/Notif");
		
		go.transform.FindChild("Label").GetComponent<UILabel>().text = nText;
		go.transform.FindChild("Label").GetComponent<UILabel>().color = txtcolor;
			
			go.animation.Stop();
			go.animation.Play();
		
		if(playSound)
			if(Globals.soundEnabled)
				playSFX(sfxEnum.notification);
	}
	public void updateNumOfPlayers()
	{
	}
	
	/// <summary>
	/// Each call sets a random whole-degree z angle from 0 to 359, since the integer overload of
	/// Random.Range excludes its upper bound.
	/// </summary>
	public void updateNitroLines(float a)
	{
		nitroLines.localEulerAngles = new Vector3(0, 180, Random.Range(0, 360));
	}
	
	public void disableNitroLines()
	{
		nitroLines.localEulerAngles = new Vector3(0, 180, 0);
	}
	
	/// <summary>
	/// PlayOneShot lets several sounds overlap on the one AudioSource; each sound has its own fixed
	/// volume, from 0.4 to 1.
	/// </summary>
	public void playSFX(sfxEnum sfx)
	{
		switch(sfx)
		{
			case sfxEnum.countdown:
				_audioSrc.PlayOneShot(sndCountdown, 0.7f);
				break;
			case sfxEnum.lostrace:
				_audioSrc.PlayOneShot(sndLooser, 1);
				break;
			case sfxEnum.nitro:
				_audioSrc.PlayOneShot(sndPickupNitro, 0.5f);
				break;
			case sfxEnum.repair:
				_audioSrc.PlayOneShot(sndPickupRepair, 0.8f);
				break;
			case sfxEnum.notification:
				_audioSrc.PlayOneShot(sndNotification, 0.4f);
				break;
		}
	}
}
