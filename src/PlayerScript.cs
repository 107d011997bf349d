/*
 * Runs the player's survival stats every frame. Hunger and thirst rise while outdoors, and oxygen
 * drains underwater and refills otherwise. Each stat drives a slider and a fill colour, and at its
 * limit causes damage or death through the player event handler. It also sets a status text, and
 * switches camera effects, shake and a heartbeat as health crosses 30. It plays random background
 * music and randomises the weather with volume fades. Awake must find the "Player" tagged object
 * and its event handler, because OnEnable, Update and Die all rely on them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class PlayerScript : MonoBehaviour {
	// Prefabs
	public UnityEngine.GameObject healthbar;
	
	//Player status
	public bool isInWater;
	public bool isDrowning;
	public float thirst;
	public float hunger;
	/// <summary>
	/// These rates are added once per frame, not scaled by time. From 0, one stat reaches 1000
	/// after about 7693 frames (1000 / 0.13).
	/// </summary>
	private float thirstDropRate = 0.13f;
	private float hungerDropRate = 0.13f;
	public float health = 1000;
	public float oxygen = 867;
	float dehydratedHealthDropRate = 3f;
	private float previousHealth;
	public bool isPlayerIndoors;
	
	//Player crit status
	public GameObject statusTextGO;
	TextMesh statusText;
	public Image thirstFill;
	public Image hungerFill;
	public Image oxygenFill;

	Color32 thirstColour = new Color32(86,164,199,255);
	Color32 thirstWarningColour = new Color32(212,122,0,255);
	Color32 hungerColour = new Color32(0,183,0,255);
	Color32 hungerWarningColour = new Color32(212,122,0,255);
	Color32 criticalColour = new Color32(255,0,0,255);

	public GameObject weatherEffects;
	public GameObject sun;
	public float daysAlive;
	
	//==================================Status Sliders========================================
	public Slider thirstSlider;
	public Slider hungerSlider;
	public Slider oxygenSlider;
	
	public GameObject loading;

	//==================================Crafting============================================
	//Prefabs
	public GameObject campfirePrefab;
	public GameObject mineRockPrefab;
	public GameObject tentPrefab;
	public GameObject furnacePrefab;
	public GameObject grindstonePrefab;
	public GameObject workbenchPrefab;
	public GameObject brickwallPrefab;
	public GameObject mattressPrefab;
	public GameObject brickfoundationPrefab;
	public GameObject brickroofPrefab;
	public GameObject woodfoundationPrefab;
	public GameObject woodwallPrefab;
	public GameObject woodroofPrefab;
	public GameObject wooddoorframePrefab;

	//==================================Effects============================================
	public vp_FPCamera camera;
	public InjuredEffect injuredEffect;
	public SoundBankScript soundbank;

	public bool dead;
	public GameObject mainMenu;

	public bool isUnderwater;

	//Player details
	private GameObject Player;
	private vp_FPPlayerEventHandler PlayerEvents;
	private AudioSource[] audio;

	/// <summary>
	/// Later checks overwrite earlier ones, so the order sets the priority: starving and
	/// dehydrated, then dehydrated, starving, critical, indoors, drowning, and finally normal.
	/// </summary>
	void setStatus() {
		//Detect what current status is..

		if (!statusText) {
			statusText = statusTextGO.GetComponent<TextMesh>();
		}
		
		statusText.text = "Normal";
		if (isDrowning) {
			statusText.text = "Drowning";
		}
		
		if (isPlayerIndoors) {
			statusText.text = "Indoors";
		}
		
		// The handler's health is multiplied by 100 before the comparison, e.g. 0.25 becomes 25
		// and shows "Critical".
		float playerHealth = 100 * PlayerEvents.Health.Get();
		if (playerHealth < 30) {
			statusText.text = "Critical";
		}
		
		if (hunger >= 1000) {
			statusText.text = "Starving";
		}
		if (thirst >= 1000) {
			statusText.text = "Dehydrated";
		}
		if (hunger >= 1000 && thirst >= 1000) {
			statusText.text = "Starving & Dehydrated";
		}
	}
	
	void Awake()
	{
		//Find the player details...
		Player = GameObject.FindGameObjectWithTag("Player");
		
		camera = Player.GetComponentInChildren<vp_FPCamera>();
		
		PlayerEvents = Player.transform.GetComponent<vp_FPPlayerEventHandler>();
		
		loading.SetActive (true);
		// The first music check comes 60 seconds after Awake and then one every 30 seconds. By
		// then Start has filled the audio array.
		InvokeRepeating("playRandomMusic", 60, 30);
		statusText = statusTextGO.GetComponent<TextMesh>();
	}
	
	protected virtual void OnEnable()
	{
		if (PlayerEvents != null)
		{
			PlayerEvents.Register(this);
		}
	}

	protected virtual void OnDisable()
	{
		if (PlayerEvents != null)
		{
			PlayerEvents.Unregister(this);
		}
	}

	// Use this for initialization
	void Start () {
		this.thirstSlider.value = thirst;
		this.hungerSlider.value = hunger;
		this.oxygenSlider.value = oxygen;
		
		soundbank = FindObjectOfType(typeof(SoundBankScript)) as SoundBankScript;
		
		// The weather is rolled at once and then every 60 seconds.
		InvokeRepeating("RandomiseWeather", 0, 60);
		
		audio = GameObject.FindGameObjectWithTag("Music").GetComponentsInChildren<AudioSource>();
	}
	
	public void playRandomMusic() {
		if (audio.Length < 1) {
			return;
		}
		// The random track is picked before the check. If any source is still playing, nothing
		// starts, so tracks never overlap.
		int randomfile = UnityEngine.Random.Range(0,audio.Length);
		//Don't start a track while another one is still playing
		foreach (AudioSource a in audio) {
			if (a.isPlaying) {
				return;
			}
		}
		audio[randomfile].Play();
		return;
	}
	
	/// <summary>
	/// Called every 0.5 seconds once RandomiseWeather starts it. Each source below 0.4 gains 0.05,
	/// so a silent source needs about eight calls. The repeat cancels itself on the first call
	/// where no source needed raising.
	/// </summary>
	public void FadeIn() {
		AudioSource[] audio = weatherEffects.GetComponentsInChildren<AudioSource>();
		
		bool busy = false;
		foreach (AudioSource a in audio) {
			if (a.volume < 0.4f) {
				busy = true;
				a.volume = a.volume + 0.05f;
			}
		}
		if (!busy) {
			CancelInvoke("FadeIn");
		}
	}
	
	/// <summary>
	/// Lowers each audible source by 0.05 per call. Once none is above 0, it stops repeating and
	/// turns the weather object off.
	/// </summary>
	public void FadeOut() {
		AudioSource[] audio = weatherEffects.GetComponentsInChildren<AudioSource>();
		
		bool busy = false;
		foreach (AudioSource a in audio) {
			if (a.volume > 0f) {
				busy = true;
				a.volume = a.volume - 0.05f;
			}
		}
		if (!busy) {
			CancelInvoke("FadeOut");
			weatherEffects.SetActive(false);
		}		
	}

	public void RandomiseWeather() {
		if (Application.loadedLevelName.Contains("Cave")) { return; }

		// The integer range 1 to 10 yields 1 through 9, so bad weather has a 1 in 9 chance on each
		// roll.
		int r = UnityEngine.Random.Range (1,10);
		if (r == 1) {
			weatherEffects.SetActive(true);
			Debug.Log ("Turning on bad weather...");
			// Cancelling the opposite fade keeps FadeIn and FadeOut from fighting over the same
			// volumes.
			CancelInvoke("FadeOut");
			InvokeRepeating("FadeIn", 0, 0.5f);
			sun.SetActive(false);
		} else {
			Debug.Log ("Turning off bad weather...");
			CancelInvoke("FadeIn");
			InvokeRepeating("FadeOut", 0, 0.5f);
			sun.SetActive(true);
		}
	}
	
	public void Die() {
		// The dead flag lets only the first call run. Later calls from the hunger or thirst checks
		// do nothing.
		if (!dead) {
			this.dead = true;
			soundbank.PlaySoundWithTag("Hurt",false);
			
			Player.GetComponent<vp_FPWeaponHandler>().SetWeapon(0);
			PlayerEvents.Dead.TryStart(true);
			
			vp_FPInput player = FindObjectOfType<vp_FPInput>();
			player.enabled = false;
			mainMenu.GetComponent<MainMenuScript>().showGameOver();
			camera.ShakeAmplitude.Set(0f, 0f, 0f);
			camera.ShakeSpeed = 0f;
		}
	}
	
	void checkIsPlayerIndoors()
	{
		Ray ray;
		RaycastHit hit;
		// Anything within 10 units straight above the player counts as a roof.
		ray = new Ray(Player.transform.position, Vector3.up);
		// A hit on anything within 10 units straight up sets indoors, which pauses hunger and
		// thirst and changes the status text.
		isPlayerIndoors = Physics.Raycast(ray, out hit, 10f);
	}
	
	// Update is called once per frame
	void Update () {
		setStatus();
		checkIsPlayerIndoors();
		//NOTE: Extra debug keys
		
		if (Input.GetKeyDown("i")) {
			this.mainMenu.GetComponent<MainMenuScript>().showMenu();
			this.mainMenu.GetComponent<MainMenuScript>().showInventory();
		}
		
		if (Input.GetKeyDown("o")) { cheat(); }
		if (Input.GetKeyDown("p")) { FindObjectOfType<InventoryScript>().useItem("WoodFoundation"); }
		if (Input.GetKeyDown("[")) { FindObjectOfType<InventoryScript>().useItem("WoodWall"); }
		if (Input.GetKeyDown("]")) { FindObjectOfType<InventoryScript>().useItem("WoodRoof"); }
	
		if (dead) { return; }

		float currentHealth = 100 * PlayerEvents.Health.Get();
		// The effects fire only on the frame health falls from above 30 to below 30, because
		// previousHealth holds the last frame's value.
		if (currentHealth < 30) {
			//Player is in critical condition
			if (previousHealth > 30) {
				//Play hurt and blur effect...
				soundbank.PlaySoundWithTag("Hurt",false);
				PlayerEvents.HUDText.Send("You are in critical condition!");
				
				// Only the camera effect named "Injured" stays on; every other effect on the
				// camera is switched off.
				Effect[] effects = camera.gameObject.GetComponents<Effect>();
				foreach (Effect a in effects) {
					if (a.name == "Injured") {
						a.enabled = true;
					} else {
						a.enabled = false;
					}
				}
			
				camera.ShakeAmplitude.Set(200, 200, 0);
				camera.ShakeSpeed = 0.1f;
				
				//Play heart sound...
				AudioSource beep = GameObject.FindGameObjectWithTag("HeartBeat").GetComponentInChildren<AudioSource>();
				if (!beep.isPlaying) {
					beep.Play();
				}
			}
		} else {
			if (previousHealth < 30) {
				//Player healed above 30...
				Effect[] effects = camera.gameObject.GetComponents<Effect>();
				foreach (Effect a in effects) {
					if (a.name == "Injured") {
						a.enabled = false;
					}
				}
			}
			
			
			
			// While not critical, the shake is reset and the heartbeat stopped on every frame.
			camera.ShakeAmplitude.Set(10, 10, 0);
			camera.ShakeSpeed = 0;
			
			AudioSource beep = GameObject.FindGameObjectWithTag("HeartBeat").GetComponentInChildren<AudioSource>();
			if (beep.isPlaying) {
				beep.Stop();
			}
		}
		
		
		oxygenSlider.value = oxygen;
		
		// Underwater, oxygen falls by 3 per frame, so the starting 867 is used up in 289 frames.
		if (this.isUnderwater && oxygen > 0) {
			this.oxygen--;
			this.oxygen--;
			this.oxygen--;
			this.oxygenSlider.value = oxygen;
		} else {
			// Drowning needs both being underwater and oxygen below 1. While it lasts, damage and
			// the HUD message are sent every frame.
			if (this.isUnderwater && this.oxygen < 1) {
				//Player is drowning...
				if (!isDrowning) {
					isDrowning = true;
					
					Effect[] effects = camera.gameObject.GetComponents<Effect>();
					foreach (Effect a in effects) {
						if (a.name == "Drowning") {
							a.enabled = true;
						} else {
							a.enabled = false;
						}
					}
				}
				PlayerEvents.HUDText.Send("You are drowning!");
				PlayerEvents.TakeDamageValue.Send(0.003f);
			} else {
				// Out of the water drowning ends, with its effect.
				if (isDrowning) {
					isDrowning = false;
					foreach (Effect a in camera.gameObject.GetComponents<Effect>()) {
						if (a.name == "Drowning") {
							a.enabled = false;
						}
					}
				}
				// Oxygen refills by 3 per frame while below 1000, so from 999 it reaches 1002.
				if (this.oxygen < 1000) {
					this.oxygen++;
					this.oxygen++;
					this.oxygen++;
				}
				this.oxygenSlider.value = oxygen;
			}
		}
		
		// The oxygen fill turns red only once oxygen is at or below 0.
		if (this.oxygen <= 0) {
			oxygenFill.color = criticalColour;
		} else {
			oxygenFill.color = new Color32(255,255,255,255);
		}
		
		this.thirstSlider.value = thirst;
		// Thirst rises only outdoors. At 1000 it sends two damage events per frame, or calls Die
		// once scaled health is below 1.
		if (thirst < 1000) {
			if (!isPlayerIndoors) {
				this.thirst += thirstDropRate;
				this.thirstSlider.value = thirst;
			}
		} else {
			if (currentHealth < 1f) {
				Die();
			} else {
				PlayerEvents.TakeDamage.Send();
				PlayerEvents.TakeDamage.Send();
			}
		}
		
		// Thirst is clamped to 1000. Above 800 it shows the warning colour, otherwise the normal
		// colour.
		if (thirst >= 1000) {
			thirst = 1000;
			thirstFill.color = criticalColour;
		} else {
			if (thirst > 800) {
				thirstFill.color = thirstWarningColour;
			} else {
				thirstFill.color = thirstColour;
			}
		}
		
		this.hungerSlider.value = hunger;
		// Hunger follows the same rules as thirst, with its own rate and colours.
		if (hunger < 1000) {
			if (!isPlayerIndoors) {
				this.hunger += hungerDropRate;
				this.hungerSlider.value = hunger;
			}
		} else {
			
			if (currentHealth < 1f) {
				Die();
			} else {
				PlayerEvents.TakeDamage.Send();
				PlayerEvents.TakeDamage.Send();
			}
		}
		
		if (hunger >= 1000) {
			hunger = 1000;
			hungerFill.color = criticalColour;
		} else {
			if (hunger > 800) {
				hungerFill.color = hungerWarningColour;
			} else {
				hungerFill.color = hungerColour;
			}
		}

		// The saved value is what next frame's crossing checks compare against.
		previousHealth = currentHealth;
	}
    
    public void cheat() {
		// Several counts are assigned twice, and the later value wins, e.g. cleanWater ends at 10
		// and workbench at 20. The method also turns on the FPS display.
		InventoryScript inventory = Player.GetComponent<InventoryScript>();
		
		//Resources
		inventory.inventory.apples = 20;
		inventory.inventory.rawMeat = 20;
		inventory.inventory.cookedMeat = 20;
		
		inventory.inventory.emptybottles = 20;
		inventory.inventory.bottles = 20;
		inventory.inventory.cleanWater = 20;
		inventory.inventory.furness = 10;
		inventory.inventory.campfire = 10;
		inventory.inventory.workbench = 10;
		inventory.inventory.tent = 10;
		inventory.inventory.cleanWater = 10;
		inventory.inventory.cookedMeat = 10;
		
		inventory.inventory.charcoal = 20;
		inventory.inventory.sulphur = 20;
		inventory.inventory.berries = 20;
		inventory.inventory.thread = 20;
		inventory.inventory.cotton = 20;
		
		inventory.inventory.bullets = 20;
		inventory.inventory.clay = 20;
		inventory.inventory.cloth = 20;
		inventory.inventory.hide = 20;
		inventory.inventory.mushrooms = 20;
		
		inventory.inventory.ironIngot = 10;
		inventory.inventory.silverIngot = 10;
		inventory.inventory.ironOre = 10;
		inventory.inventory.silverOre = 10;
		inventory.inventory.goldOre = 10;
		inventory.inventory.charcoal = 10;
		inventory.inventory.logs = 10;
		inventory.inventory.thread = 10;
		inventory.inventory.cloth = 10;
		inventory.inventory.hide = 10;
		inventory.inventory.bandages = 10;
		inventory.inventory.rocks = 10;
		inventory.inventory.clay = 20;
		
		//Craftables
		inventory.inventory.brickwall = 20;
		inventory.inventory.brickdoorframe = 20;
		inventory.inventory.brickfoundation = 20;
		inventory.inventory.brickroof = 20;
		inventory.inventory.woodroof = 20;
		inventory.inventory.woodfoundation = 20;
		inventory.inventory.woodwall = 20;
		inventory.inventory.wooddoorframe = 20;
		inventory.inventory.workbench = 20;
		inventory.inventory.furness = 20;
		inventory.inventory.campfire = 20;
		inventory.inventory.tent = 20;
		inventory.inventory.mattress = 20;

		FPSDisplay fps = FindObjectOfType<FPSDisplay>();
		fps.enabled = true;
    }

	protected virtual void OnMessage_Drink(string foodType) {
		// Water is accepted but changes nothing here; any other type is only logged.
		if (foodType == "Water") {
			
		} else {
			Debug.Log ("I don't recognise this food type: " + foodType);	
		}
	}
}
