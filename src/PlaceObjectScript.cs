/*
 * Lets the player place a buildable piece. While active, Update casts a ray from the camera and
 * keeps a see-through copy of objectToBuild, called the ghost, at the hit point, tinting it white
 * where placement is allowed and red where it is refused. A button press places the real object,
 * either freely at the hit point or at an aimed snap point whose name matches snapToTag. Placing
 * consumes the item, restores the last weapon and calls MakeKinematic one second later, which
 * freezes the object, clears objectBuilt, re-enables screen interaction and turns this placer off.
 * In cave levels the placer shuts itself down instead.
 */
using System;
using UnityEngine;




public class PlaceObjectScript : vp_Interactable
{
	/// <summary>
	/// When empty, every hit uses free placement. When set, only colliders with this name, compared
	/// without case, act as snap points.
	/// </summary>
	public string snapToTag = string.Empty;

	private bool bFirst = true;

	/// <summary>
	/// When false and snapToTag is set, any hit that is not a snap point is refused.
	/// </summary>
	public bool allowBuildWithoutSnap = true;

	private GameObject myself;

	private GameObject newObject;

	public Camera camera;

	public GameObject player;

	public vp_FPPlayerEventHandler playerEvent;

	public GameObject objectToBuild;

	public InventoryScript inventory;

	public bool canBuild;

	private GameObject ghost;

	public Material ghostMaterial;

	public string audiotag = "Craft";

	/// <summary>
	/// True from the moment of placement until MakeKinematic runs. Update does nothing meanwhile,
	/// so one press cannot place two objects.
	/// </summary>
	private bool objectBuilt;

	public string builtTag;

	public string firebuttonname;

	/// <summary>
	/// Height added above the hit point for the ghost and for freely placed objects.
	/// </summary>
	private float offset;

	public string itemType;

	private void destoryGhost()
	{
		Destroy(this.ghost);
	}

	private void OnEnable()
	{
	}

	private void Start()
	{
		this.audiotag = "Craft";
		this.playerEvent = (UnityEngine.Object.FindObjectOfType(typeof(vp_FPPlayerEventHandler)) as vp_FPPlayerEventHandler);
		this.inventory = this.player.GetComponent<InventoryScript>();
		// Placing is blocked in caves: the HUD shows a message, this placer deactivates and the
		// previous weapon returns. The camera is not fetched on this path.
		if (UnityEngine.Application.loadedLevelName.Contains("Cave"))
		{
			this.playerEvent.HUDText.Send("You cannot build whilst inside a cave.");
			base.gameObject.SetActive(false);
			this.inventory.setWeapon(this.inventory.lastWeapon);
		}
		else
		{
			if (this.firebuttonname == string.Empty)
			{
				// This default is replaced with "Interact" once the ghost is created in Update.
				this.firebuttonname = "Fire1";
			}
			this.myself = base.gameObject;
			this.camera = this.player.GetComponentInChildren<Camera>();
		}
	}

	private void Update()
	{
		if (UnityEngine.Application.loadedLevelName.Contains("Cave"))
		{
			// Start runs once, so a placer enabled again in a cave turns itself off here.
			this.Start();
			return;
		}
		if (!this.objectBuilt)
		{
			// Called on every aiming frame, so screen interaction stays off until MakeKinematic
			// turns it back on.
			Global.DisableScreenInteract();
			if (this.ghost == null)
			{
				// Destroys any leftover object named Ghost so that only one ghost exists at a
				// time.
				this.ghost = GameObject.Find("Ghost");
				if (this.ghost != null)
				{
					UnityEngine.Object.Destroy(this.ghost);
				}
				this.ghost = UnityEngine.Object.Instantiate<GameObject>(this.objectToBuild);
				this.ghost.name = "Ghost";
				// The ghost is parked far below the scene until the first raycast hit moves it.
				this.ghost.transform.position = new Vector3(0f, -1000f, 0f);
				Renderer[] renderers = this.ghost.GetComponentsInChildren<Renderer>();
				for (int i = 0; i < renderers.Length; i++)
				{
					Renderer renderer = renderers[i];
					
					// A renderer whose material assignment throws a UnityException keeps its own
					// materials, and the loop moves on to the next renderer.
					try
					{
						renderer.material = this.ghostMaterial;
						Material[] materials = renderer.materials;
						for (int j = 0; j < materials.Length; j++)
						{
							materials[j] = this.ghostMaterial;
						}
						renderer.materials = materials;
					
					}
					catch (UnityException)
					{
					}
					
				}
					
				
				// The ghost's colliders are disabled so the camera ray does not hit the ghost
				// itself.
				Collider[] colliders = this.ghost.GetComponentsInChildren<Collider>();
				for (int k = 0; k < colliders.Length; k++)
				{
					Collider collider = colliders[k];
					collider.enabled = false;
				}
				this.firebuttonname = "Interact";
				if (this.objectToBuild.tag == "Tent")
				{
					this.offset = 1.7f;
				}
				else
				{
					// Example: a y-scale of 1.5 gives 0.75, which the check below raises to 1; a
					// y-scale of 4 gives 2.
					this.offset = this.ghost.transform.localScale.y / 2f;
				}
				if (this.offset < 1f)
				{
					this.offset = 1f;
				}
			}
			Vector3 forward = this.camera.transform.TransformDirection(Vector3.forward);
			RaycastHit raycastHit;
			// Only surfaces within 10 units of the camera count as hits.
			if (Physics.Raycast(this.camera.transform.position, forward, out raycastHit, 10f))
			{
				this.ghost.transform.position = raycastHit.point;
				this.ghost.transform.position += new Vector3(0f, this.offset, 0f);
				Debug.DrawLine(this.camera.transform.position, raycastHit.point, Color.red);
				if (this.snapToTag != string.Empty)
				{
					// True when the hit is not a snap point: its collider name differs from
					// snapToTag, ignoring case. A roof also accepts any collider whose name
					// contains "base".
					if (raycastHit.collider.name.ToLower() != this.snapToTag.ToLower() && (!(this.snapToTag == "Roof") || !raycastHit.collider.name.ToLower().Contains("base")))
					{
						// Foundations can only be placed freely on objects tagged Terrain.
						if (this.objectToBuild.name.ToLower().Contains("foundation") && raycastHit.collider.gameObject.tag != "Terrain")
						{
							this.disableBuild("You cannot build here!", raycastHit);
							this.hideBuildGhost();
						}
						else
						{
							this.ghost.SetActive(true);
							this.ghost.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
							this.ghost.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
							if (!this.allowBuildWithoutSnap)
							{
								this.hideBuildGhost();
								this.disableBuild("You cannot build here!", raycastHit);
							}
							else
							{
								this.hideBuildGhost();
								// Free placement is refused on an object with the same tag as the
								// piece being built.
								if (raycastHit.collider.gameObject.tag == this.objectToBuild.tag)
								{
									this.disableBuild("You cannot build here!", raycastHit);
								}
								else
								{
									this.allowBuild(raycastHit);
								}
							}
						}
					}
					else
					{
						// Aiming at a snap point hides the ghost and shows the snap point's own
						// renderer instead.
						this.ghost.SetActive(false);
						this.showBuildGhost(raycastHit);
						this.playerEvent.HUDText.Send("Press the interact button to build the object...");
						// The aimed object or one of its children must have a BoxCollider once the
						// button is pressed.
						BoxCollider boxCollider = raycastHit.collider.gameObject.GetComponentInChildren<BoxCollider>();

						if (vp_Input.GetButtonDown(this.firebuttonname))
						{
							this.objectBuilt = true;
							this.player.GetComponentInChildren<SoundBankScript>().PlaySoundWithTag(this.audiotag, false);
							
							bool isWide = false;
							// Example: bounds 4 wide in x and 0.5 in z mark a wide snap point. A
							// piece that is not a foundation is then turned 90 degrees about y
							// relative to its parent.
							if (boxCollider.bounds.size.x > boxCollider.bounds.size.z)
							{	
								isWide = true;
							}
							// The piece spawns at the snap point's position and is parented to the
							// snap point's parent, so it moves with that structure.
							this.newObject = (UnityEngine.Object.Instantiate(this.objectToBuild, raycastHit.collider.transform.position, Quaternion.identity) as GameObject);
							// Needs a Rigidbody on the root of the spawned object.
							this.newObject.GetComponent<Rigidbody>().isKinematic = true;
							this.newObject.transform.parent = raycastHit.collider.transform.parent;
							this.newObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
							this.newObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
							if (isWide)
							{
								if (this.newObject.name.ToLower().Contains("foundation"))
								{
								}
								else
								{
									this.newObject.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);

								}
							}
							else
							{
								this.newObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
								this.newObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
							}
							
							this.newObject.tag = this.builtTag;
							base.Invoke("MakeKinematic", 1f);
							this.inventory.constumeItem(this.itemType);
							// The used snap point is deactivated so it cannot take a second piece.
							raycastHit.collider.gameObject.SetActive(false);
							this.inventory.setWeapon(this.inventory.lastWeapon);
							this.hideBuildGhost();
						}
					}
				}
				else
				{
					this.allowBuild(raycastHit);
				}
			}
			else
			{
				this.disableBuild("You cannot build here!", raycastHit);
				// After a miss, the snap markers are hidden only in snap mode.
				if (this.snapToTag != string.Empty)
				{
					this.hideBuildGhost();
				}
			}
		}
	}

	/// <summary>
	/// Turns off the renderer of every child of each Walls-tagged object whose tag does not contain
	/// "Built". Each such child needs a Renderer.
	/// </summary>
	private void hideBuildGhost()
	{
		GameObject[] walls = GameObject.FindGameObjectsWithTag("Walls");
		for (int i = 0; i < walls.Length; i++)
		{
			GameObject wall = walls[i];
			foreach (Transform snapPoint in wall.transform)
			{
				if (!snapPoint.tag.Contains("Built"))
				{
					Renderer renderer = snapPoint.GetComponent<Renderer>();
					renderer.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Hides the same children as hideBuildGhost does, then enables the first renderer found on the
	/// aimed object or its children.
	/// </summary>
	private void showBuildGhost(RaycastHit hit)
	{
		GameObject[] walls = GameObject.FindGameObjectsWithTag("Walls");
		for (int i = 0; i < walls.Length; i++)
		{
			GameObject wall = walls[i];
			foreach (Transform snapPoint in wall.transform)
			{
				if (!snapPoint.tag.Contains("Built"))
				{
					Renderer renderer = snapPoint.GetComponent<Renderer>();
					renderer.enabled = false;
				}
			}
		}
		Renderer aimedRenderer = hit.collider.gameObject.GetComponentInChildren<Renderer>();
		aimedRenderer.enabled = true;
	}

	/// <summary>
	/// Shows the error on the HUD and tints every ghost renderer red through _TintColor.
	/// </summary>
	private void disableBuild(string error, RaycastHit hit)
	{
		this.playerEvent.HUDText.Send(error);
		
		base.gameObject.SetActive(true);
		// A miss leaves the ghost where it was.
		if (hit.collider != null)
		{
			this.ghost.transform.position = hit.point;
			this.ghost.transform.position += new Vector3(0f, this.offset, 0f);
		}
		Renderer[] renderers = this.ghost.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			renderer.material.SetColor("_TintColor", Color.red);
		}
	}

	private void allowBuild(RaycastHit hit)
	{
		Renderer[] renderers = this.ghost.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			renderer.material.SetColor("_TintColor", Color.white);
		}
		base.gameObject.SetActive(true);
		// Computed on every frame but used only when the button is pressed.
		Vector3 position = new Vector3(hit.point.x, hit.point.y + this.offset, hit.point.z);
		this.playerEvent.HUDText.Send("Press the Interact button to place the object...");
		base.gameObject.SetActive(true);
		if (vp_Input.GetButtonDown(this.firebuttonname))
		{
			this.player.GetComponentInChildren<SoundBankScript>().PlaySoundWithTag(this.audiotag, false);
			this.newObject = (UnityEngine.Object.Instantiate(this.objectToBuild, position, Quaternion.identity) as GameObject);
			this.newObject.gameObject.tag = this.builtTag;
			this.newObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			this.newObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			Rigidbody rigidBody = this.newObject.GetComponentInChildren<Rigidbody>();
			if (rigidBody != null)
			{
				// Physics stays on for one second so the object can settle before MakeKinematic
				// freezes it.
				rigidBody.isKinematic = false;
			}
			this.ghost.SetActive(false);
			this.objectBuilt = true;
			base.Invoke("MakeKinematic", 1f);
			this.inventory.constumeItem(this.itemType);
			this.inventory.setWeapon(this.inventory.lastWeapon);
		}
	}

	/// <summary>
	/// Runs one second after placement on either the free path or the snap path, and acts on the
	/// last object spawned.
	/// </summary>
	private void MakeKinematic()
	{
		Rigidbody rigidBody = this.newObject.GetComponentInChildren<Rigidbody>();
		if (rigidBody != null)
		{
			rigidBody.isKinematic = true;
		}
		this.objectBuilt = false;
		Global.EnableScreenInteract();
		// Deactivating here ends this placer; it must be enabled again before the next build.
		base.gameObject.SetActive(false);
	}
}
