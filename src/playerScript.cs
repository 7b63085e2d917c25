/*
 * Drives the player in a planet-hopping level. The player sticks to a planet it touches, is flung
 * off along that planet's spin when released, and may boost once in mid-air before touching
 * another planet. Start finds the key and lock, builds HUD pieces parented to the camera and
 * resets the per-run flags. Update handles falling deaths, the timer and the icons, and
 * FixedUpdate eases the camera toward the attached planet or the player. OnTriggerEnter reacts to
 * planets, the goal, hazards, the collectible and the key, and Death either spends a life or
 * reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class playerScript : MonoBehaviour
{
	public GameObject gameScriptsObject;

	private float cameraDistance = 250;
	public float forwardHalfSize = 0.5f;
	public bool attached = false;
	public Vector3 currentVelocity = Vector3.zero;
	public GameObject attachedPlanet;

	public float versneller = 1;
	public int gravityStrength = 9;
	static public bool anim = false;
	static public int CurrentLevel = 0;
	
	public float degToRad;

	private float boostSpeed = 20;

	public Vector3 boostDir = new Vector3(0.5f, 0.8f, 0);

	public float burnHeight = -12;
	public float dieHeight = -20;
	public float dieHeight2 = 120;

	public Transform burnPrefab;
	public Transform boomPrefab;
	public Transform boostPrefab;

	public float randomTorqueStrength = 10;
	public float CCCWBiasDegrees = 10;
	public float planetAttraction = 100;

	public float cameraSpeed = 1;

	private float cameraPosX;
	public Transform lastPlanet;

	public Transform text;
	
	public float timeBonusTime = 10;
	
	private int lives = 3;
	private bool burning = false;

	private GameObject[] livesDisplay = new GameObject[3];

	private Vector3 beginPosition;

	private bool doubleJumped = false;
	private bool firstPlanetTouched = false;

	private bool collected = false;

	private Vector3 cameraTarget;
	
	public float startTime;

	public GameObject soundScriptHolder;
	public GameObject musicScriptHolder;
	public GameObject currentTimeText;

	public GameObject guidiamond;
	public GameObject guikey;

	public bool timeStarted;

	public GameObject keyParticle;
	public GameObject diamondParticle;
	public GameObject bounceParticle;

	public GameObject lockObject;

	private bool endUnlocked = false;
	private bool keyExists = true;

	void Start ()
	{
		// If no object is tagged "key", the end is open from the start and the key icon is never
		// shown.
		GameObject k = GameObject.FindWithTag("key");
		
		if(k == null)
		{
			endUnlocked = true;
			keyExists = false;
		}
		
		lockObject = GameObject.FindWithTag("lock");

		soundScriptHolder = GameObject.Find("Sounds");
		musicScriptHolder = GameObject.Find("Music");
		
		musicScript musicScript1 = (musicScript)musicScriptHolder.GetComponent(typeof(musicScript));
		musicScript1.changeMusic(Application.loadedLevelName);

		// With gravityStrength 9 this sets gravity to (0, -9, 0).
		Physics.gravity = new Vector3(0, -gravityStrength, 0);
		degToRad = Mathf.PI/180;
		
		cameraPosX = Camera.main.transform.position.x;

		UnlockManager.Unlock (Application.loadedLevelName);
		
		// These three per-run flags start unlocked and are locked when the player breaks the
		// condition: too slow, a boost used, or the goal reached without the collectible. At the
		// goal they are turned into per-level unlocks.
		UnlockManager.Unlock("currenttimebonus");
		UnlockManager.Unlock("currentnojumps");
		UnlockManager.Unlock("currentcollected");
		
		// Each life icon is shifted 3 units right of the previous one. Death hides
		// livesDisplay[lives] after decrementing, so the rightmost remaining icon disappears
		// first.
		for(int i = 0; i < lives; i++)
		{
			GameObject live = Instantiate(Resources.Load("life")) as GameObject;
			live.transform.parent = Camera.main.transform;
			live.transform.localPosition = new Vector3(live.transform.localPosition.x +3*i, live.transform.localPosition.y, live.transform.localPosition.z);
			livesDisplay[i] = live;
		}

		beginPosition = transform.position;
		
		currentTimeText = Instantiate(Resources.Load ("currentTimeText")) as GameObject;
		currentTimeText.transform.parent = Camera.main.transform;
		
		guidiamond = Instantiate(Resources.Load("guidiamond")) as GameObject;
		guidiamond.transform.parent = Camera.main.transform;
		
		guikey = Instantiate(Resources.Load("guikey")) as GameObject;
		guikey.transform.parent = Camera.main.transform;

		GameObject currLevelText = Instantiate(Resources.Load ("currentLevelText")) as GameObject;
		currLevelText.GetComponent<TextMesh>().text = Application.loadedLevelName;
		currLevelText.transform.parent = Camera.main.transform;

		keyParticle = (GameObject)Resources.Load("p_keyParticle");
		diamondParticle = (GameObject)Resources.Load("p_diamondParticle");

		// The character at index 1 of the scene name picks the bounce particle set. Other
		// characters leave bounceParticle unassigned, and Substring needs a name at least two
		// characters long.
		string world = Application.loadedLevelName.Substring(1,1);
		if(world == "1") bounceParticle = (GameObject)Resources.Load("p_bounceParticle1");
		else if(world == "2") bounceParticle = (GameObject)Resources.Load("p_bounceParticle2");
		else if(world == "3") bounceParticle = (GameObject)Resources.Load("p_bounceParticle3");
		else if(world == "4") bounceParticle = (GameObject)Resources.Load("p_bounceParticle4");
		
	}


	void Update ()
	{
		if(transform.position.y < dieHeight)
		{
			Death();
		}

		if(timeStarted)
		{
			float levelTime = Time.time - startTime;
			// Truncates rather than rounds to tenths: 12.37 s becomes 123.7, then 123, then 12.3,
			// shown as "12.3".
			float shownTime = 0.1f*Mathf.Floor(levelTime*10);
			currentTimeText.GetComponent<TextMesh>().text = shownTime.ToString("F1");
		}
		
		
		guidiamond.renderer.enabled = collected;
		// The key icon shows only when the level had a key and it has been picked up.
		if(keyExists && endUnlocked)
		guikey.renderer.enabled = true;
		else guikey.renderer.enabled = false;



	}

	void FixedUpdate()
	{
		if(attached)
			cameraTarget = attachedPlanet.transform.position;
		else
			cameraTarget = transform.position;

		// This works out to 0.95 of the current x plus 0.05 of (target x + starting camera x).
		// Each fixed step closes 5% of the gap. Starting at x 0 with a target at 10, the first
		// step gives 0.5, and the camera settles at the target plus its starting offset.
		var linearLerp = cameraPosX + 0.95f * (Camera.main.transform.position.x - cameraPosX) + 0.05f * cameraTarget.x;
		Vector3 cameraPos = Camera.main.transform.position;
		cameraPos.x = linearLerp;
		Camera.main.transform.position = cameraPos;

		// The camera sits 20 units below the target but never below 0. A target at y 5 gives 0,
		// and one at y 30 gives 10.
		var y = Mathf.Max(20, cameraTarget.y);
		var yVal = y - 20;
		cameraPos = Camera.main.transform.position;
		cameraPos.y = yVal;
		Camera.main.transform.position = cameraPos;
	}



	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		// Comparing with attachedPlanet keeps the planet the player is already on from snapping it
		// again.
		if(other.tag == "Planet" && attachedPlanet != other.gameObject)
		{
			anim = true;

			Vector3 normalDir = (transform.position - other.transform.position).normalized;
			Quaternion rot = Quaternion.LookRotation(normalDir, transform.TransformDirection(Vector3.up));
				
			// Places the player on the surface along the line from the centre, at half the
			// planet's x-scale plus forwardHalfSize. A scale of 10 with the default 0.5 puts it
			// 5.5 units out, facing away from the centre.
			Vector3 pos = other.transform.position + normalDir * (0.5f * other.transform.localScale.x + forwardHalfSize);

			anim = true;

			transform.position = pos;
			transform.rotation = rot;

			// Making the body kinematic and parenting it to the planet lets it ride the planet's
			// rotation.
			gameObject.rigidbody.isKinematic = true;
			transform.parent = other.transform;

			attached = true;
			attachedPlanet = other.gameObject;

			Vector3 ptp = other.transform.position - transform.position;
			
			// The incoming velocity is rotated by -CCCWBiasDegrees about z and crossed with the
			// vector to the centre. Only the sign of z is used, so the planet keeps its spin speed
			// and only its direction is chosen.
			var rotDir = Vector3.Cross(Quaternion.Euler(0, 0, -CCCWBiasDegrees) * rigidbody.velocity, ptp);
			
			var rotMag = Mathf.Abs(other.GetComponent<Rotate>().rotationVector.z);
			other.GetComponent<Rotate>().rotationVector.z = Mathf.Sign(rotDir.z) * rotMag;
			other.GetComponent<Rotate>().spinning = true;

			StartCoroutine(colorEffect(attachedPlanet.transform));

			doubleJumped = false;

			firstPlanetTouched = true;

			soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
			soundScript1.playSound ("pon");
		}

		if(other.tag == "end" && endUnlocked)
		{
			// Records the finished level before the reward scene loads.
			LevelManager.LastLevel = Application.loadedLevel;
			LevelManager.LastLevelName = Application.loadedLevelName;
			
			// reached level X
			UnlockManager.Unlock(Application.loadedLevelName + "reached");
			
			float levelTime = Time.time - startTime;
			if(levelTime > timeBonusTime)
				UnlockManager.Lock("currenttimebonus");
			
			// time level X
			if(!UnlockManager.CheckUnlocked(Application.loadedLevelName + "timebonus") && UnlockManager.CheckUnlocked("currenttimebonus"))
				UnlockManager.Unlock(Application.loadedLevelName + "timebonus");
			
			// nojumps level X
			if(!UnlockManager.CheckUnlocked(Application.loadedLevelName + "nojumps") && UnlockManager.CheckUnlocked("currentnojumps"))
				UnlockManager.Unlock(Application.loadedLevelName + "nojumps");
			
			TimesManager.SetTime(Application.loadedLevelName, levelTime);
			
			timeStarted = false;
			
			soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
			soundScript1.playSound ("end");

			if(collected)
				UnlockManager.Unlock(Application.loadedLevelName + "collected");
			else
				UnlockManager.Lock("currentcollected");


			// The 0.2 s wait lets the end sound start before the scene "beloningsingle" loads.
			yield return new WaitForSeconds(0.2f);
			Application.LoadLevel ("beloningsingle");
		}

		if(other.tag == "Death")
		{
			Death ();
		}

		if(other.tag == "collect" && !collected)
		{
			// The flag stops the same pickup counting twice. Death clears it and shows the object
			// tagged "collect" again, so the pickup must be taken again on the same life.
			collected = true;
			
			soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
			soundScript1.playSound ("col");
			
			other.renderer.enabled = false;
			
			GameObject diamondEffect = (GameObject)Instantiate(diamondParticle);
			diamondEffect.transform.position = transform.position;
		}



		if(other.tag == "key" && !endUnlocked)
		{
			endUnlocked = true;
			lockObject.renderer.enabled = false;
			
			other.renderer.enabled = false;
			
			soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
			soundScript1.playSound ("key");
			
			GameObject keyEffect = (GameObject)Instantiate(keyParticle);
			keyEffect.transform.position = transform.position;
		}
	}

	public virtual void Death()
	{
		// Starting from 3, the third death drops lives to 0 and reloads the current scene, which
		// restores everything.
		lives--;

		if(lives < 1)
		{
			CurrentLevel = Application.loadedLevel;
			Application.LoadLevel(CurrentLevel);


		}
		else
		{
			if(lastPlanet != null)
			{
				// Respawns one unit left of the planet last left, with a small downward velocity.
				// Before any release it returns to the starting position.
				transform.position = lastPlanet.position - Vector3.right;
				rigidbody.velocity = - Vector3.up;
			}
			else
				transform.position = beginPosition;

			livesDisplay[lives].active = false;

			collected = false;
			GameObject ct = GameObject.FindWithTag("collect");
			if(ct != null)
				ct.renderer.enabled = true;

		}

	}

	
	public virtual void ReleaseFromPlanet ()
	{
		// Before the first landing, release input does nothing, so no boost is possible either.
		if (firstPlanetTouched)
		{
			if (attached)
			{
				// The launch velocity is the surface speed, omega × r, with rotationVector
				// converted from degrees to radians. A spin of 90 on z with scale 10 gives π/2 × 5
				// ≈ 7.85, then multiplied by versneller.
				Vector3 omega = (attachedPlanet.GetComponent<Rotate> ().rotationVector) * degToRad;
				Vector3 r = (transform.position - attachedPlanet.transform.position).normalized * 0.5f * attachedPlanet.transform.localScale.x;
				currentVelocity = Vector3.Cross (omega, r);

				// Disabling the planet's collider for 0.5 s keeps its trigger from catching the
				// player again straight away.
				StartCoroutine (turnOffCollider (attachedPlanet.collider, 0.5f));

				transform.parent = null;

				lastPlanet = attachedPlanet.transform;
				attachedPlanet = null;

				gameObject.rigidbody.isKinematic = false;

				gameObject.rigidbody.velocity = currentVelocity * versneller;
				gameObject.rigidbody.AddTorque ((Random.insideUnitSphere + Vector3.forward) * randomTorqueStrength);

				attached = false;
				anim = false;
				
				soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
				soundScript1.playSound ("pof");
				
				// The timer starts on the first release only, so time spent on the first planet
				// does not count.
				if(!timeStarted)
				{
					timeStarted = true;
					startTime = Time.time;
				}
				
			} else if (!doubleJumped)
			{
				// With the defaults the boost target is about (10.6, 17.0). Each axis is only
				// raised, never lowered, so a velocity of (15, -3) becomes (15, 17.0).
				Vector3 newBoostdir = boostSpeed * boostDir.normalized;

				var boostX = Mathf.Max(newBoostdir.x, rigidbody.velocity.x);
				Vector3 velocity = rigidbody.velocity;
				velocity.x = boostX;
				rigidbody.velocity = velocity;

				var boostY = Mathf.Max(newBoostdir.y, rigidbody.velocity.y);
				velocity = rigidbody.velocity;
				velocity.y = boostY;
				rigidbody.velocity = velocity;

				Instantiate(boostPrefab, transform.position, transform.rotation);
				// Using the boost loses the no-jumps bonus for this run.
				UnlockManager.Lock("currentnojumps");
				doubleJumped = true;
				
				soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
				soundScript1.playSound ("pof");
			}
				
			
		}
	}

	
	public virtual void OnCollisionEnter(Collision collision)
	{
		soundScript soundScript1 = (soundScript)soundScriptHolder.GetComponent(typeof(soundScript));
		// Volume grows with impact speed at 0.03 per unit, so a 20-unit impact plays at 0.6.
		soundScript1.playSoundVol ("bou", collision.relativeVelocity.magnitude * 0.03f);
		
		GameObject p = (GameObject)Instantiate(bounceParticle);
		p.transform.position = transform.position;
	}

	public virtual void OnTriggerExit()
	{
		// While attached, the planet reference is kept even when another trigger is left.
		if(!attached)
			attachedPlanet = null;
	}

	/// <summary>
	/// The collider is turned back on after t seconds, whatever happened in between.
	/// </summary>
	public virtual IEnumerator turnOffCollider(Collider col, float t)
	{
		col.enabled = false;
		yield return new WaitForSeconds(t);
		col.enabled = true;

	}

	/// <summary>
	/// Flashes the planet, starting white and blending back to its own color in ten steps 0.05 s
	/// apart. The final line sets the exact original color, because adding 0.1 repeatedly does not
	/// land exactly on 1.
	/// </summary>
	public virtual IEnumerator colorEffect(Transform planet)
	{
		var kleur1 = planet.renderer.material.color;
		var kleur2 = new Color(1, 1, 1);
		var i = 0f;

		while(i < 1f)
		{
			planet.renderer.material.color = i * kleur1 + (1-i) * kleur2;
			yield return new WaitForSeconds(.05f);
			i = i + .1f;
		}
		planet.renderer.material.color = kleur1;
		
	}

}
