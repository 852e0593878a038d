/*
 * Drives one car along a path the player draws by touch. Touching the car starts a stroke. While
 * the finger moves, Update lays a trail of pathBall objects on the ground, and the car steers
 * toward the first ball each frame. Path balls report contact through collidePathBall, which
 * consumes the list from the front. Other objects trigger the garage entry and exit, crash,
 * U-turn, exit and coloring methods by message. The sprite and shadow clones are told to refresh
 * through callSetSprite whenever the heading changes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class carManager : MonoBehaviour
{
	public GameObject pathBall;
	public float speed = 0.5f;
	public float vehicleLength = 4;

	public Collider mouseCollider;

	public GameObject spriteCar;
	public GameObject spriteCarShadow;

	private GameObject spriteClone;
	private GameObject spriteCloneShadow;

	/// <summary>
	/// Ordered trail of path balls: index 0 is always the steering target and the end is the newest
	/// ball. Every method that removes entries also destroys their GameObjects.
	/// </summary>
	private System.Collections.ArrayList myPathBalls = new System.Collections.ArrayList();
	private bool flagDrawPath = false;

	private GameObject target;
	private bool flagCanMove = true;
	private bool flagCanDrawPath = true;

	private Vector3 cursorPosition;
	/// <summary>
	/// Set at every touch Began. Cleared at touch Ended, which also stops drawing and re-arms the
	/// green and red coloring guards.
	/// </summary>
	private bool flagBeganOnThisTexture = true;

	private GameObject managers;

	private bool flagPerkExplodeActive = false;
	private GameObject GUI_PerkExplode;

	private bool flagWasInGarage = false;

	public object timeInGarage;

	public GameObject carBody;

	private int explosionPenalty = -10;

	public GameObject zedCoin;

	public GameObject explosion;
	public GameObject explosionPoint;

	/// <summary>
	/// These guards let drawPathBay, drawPathInGreen and drawPathInRed recolor a path only once per
	/// stroke.
	/// </summary>
	private bool flagAlreadyGreen = false;
	private bool flagAlreadyRed = false;

	private int carNum;
	private GameObject garage;
	private GameObject pathBay;

	public void Start ()
	{
		managers = GameObject.Find("Managers");
		// The name is cut to its first four characters and the fourth is read as a single-digit
		// car number. For example, "Car3(Clone)" becomes "Car3", so carNum is 3 and the lookup is
		// "GarageCar3".
		gameObject.name = (gameObject.name.Substring(0, 4));
		carNum = int.Parse(gameObject.name.Substring(3, 1));
		garage = GameObject.Find("GarageCar" + carNum);

		// The bay object is looked up under either its plain or its "Busy" name.
		if(GameObject.Find("PathBayCar" + carNum))
		{
			pathBay = GameObject.Find("PathBayCar" + carNum);
		}
		else
		{
			pathBay = GameObject.Find("PathBayCar" + carNum + "Busy");
		}
		
		spriteClone = Instantiate(spriteCar);
		spriteClone.SendMessage("setTarget", this.gameObject);

		spriteCloneShadow = Instantiate(spriteCarShadow);
		spriteCloneShadow.SendMessage("setTarget", this.gameObject);

		GUI_PerkExplode = GameObject.Find("button_PerkExplode");
		// Stored as the negative of the value read from prefs, so passing it to setScore subtracts
		// points.
		explosionPenalty = - EncryptedPlayerPrefs.GetInt("U21");
		// Stored boxed as object and turned into seconds with Convert.ToSingle in getOutOfGarage.
		timeInGarage = EncryptedPlayerPrefs.GetInt("U3" + gameObject.name.Substring(3, 1));
	}
	
	public void Update ()
	{
		GameObject lastBall = null;

		if(flagCanMove)
		{
			// The car moves forward at speed units per second, independent of frame rate.
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}

		if (Input.touchCount > 0 && flagCanDrawPath)
		{
			var touch = Input.touches[0];
			
			if ( touch.phase == TouchPhase.Began )
			{
				flagBeganOnThisTexture = true;
				
				cursorPosition = touch.position;

				// Layer 8 only (mask 256): the touch must land on a car collider.
				var layerMask = 1 << 8;
					
				RaycastHit hitObject;
				
				var ray = Camera.main.ScreenPointToRay(touch.position);

				if(Physics.Raycast(ray, out hitObject, Mathf.Infinity, layerMask))
				{
					// A touch on another car returns early, which also skips the LookAt at the end
					// of this frame.
					if(hitObject.collider != this.gameObject.GetComponent(typeof(Collider)))
					{
						return;
					}

					// With the explode perk armed, touching the car destroys it and its path
					// instead of starting a stroke, applies the penalty score and puts the perk on
					// cooldown.
					if(flagPerkExplodeActive)
					{
						foreach(GameObject myPathBall in myPathBalls)
						{
							Destroy(myPathBall);
						}
						GUI_PerkExplode.SendMessage("deactivatePerkExplode");
						GUI_PerkExplode.SendMessage("setPerkIsCooldown", true);
						managers.SendMessage("setScore", explosionPenalty);
						managers.SendMessage("drawPerkExplosion", transform.position);
						destroy();
						return;
					}
					else
					{
						if(myPathBalls != null)
						{
							foreach(GameObject myPathBall in myPathBalls)
							{
								Destroy(myPathBall);
							}
							myPathBalls.Clear();
							target = null;
						}

						flagDrawPath = true;
					}
				}
			}
			else if(touch.phase == TouchPhase.Moved && flagBeganOnThisTexture)
			{
				cursorPosition = touch.position;
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				if(flagBeganOnThisTexture)
				{
					flagBeganOnThisTexture = false;
					
					flagDrawPath = false;

					flagAlreadyGreen = false;
					flagAlreadyRed = false;
				}
			}
		}

		if(flagDrawPath && flagCanDrawPath)
		{
			carBody.SendMessage("setFlagCarIsOnPath", true);

			// Layer 9 only (mask 512): the cursor is projected onto the ground.
			var layerMask = 1 << 9;
				
			RaycastHit hitObject;
			
			Ray ray1 = Camera.main.ScreenPointToRay(cursorPosition);

			bool hitGround = Physics.Raycast(ray1, out hitObject, Mathf.Infinity, layerMask);

			flagCanMove = true;

					// hitObject.point is read even on a miss, but it is only used when hitGround
					// is true.
					Vector3 clickedPoint = hitObject.point;

					clickedPoint.y += 0.2f;

					GameObject cloneBall = null;

			
					if(myPathBalls.Count > 0)
					{
						lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];
					}

					if(hitGround && myPathBalls.Count > 0)
					{
						// The distance is measured in the XZ plane. A new segment starts only once
						// the cursor is more than two ball widths from the last ball.
						if(Vector2.Distance(new Vector2(clickedPoint.x, clickedPoint.z), new Vector2(lastBall.transform.position.x, lastBall.transform.position.z)) > lastBall.transform.localScale.x * 2)
						{
							cloneBall = Instantiate(pathBall);

							Vector3 pathBallPoint = clickedPoint;

							Vector3 heading = pathBallPoint - lastBall.transform.position;

							float distance = heading.magnitude;
							Vector3 direction = heading / distance; // This is now the normalized direction.

							cloneBall.transform.position = lastBall.transform.position;
							// Balls are spaced a fixed 0.5 units apart along the line to the
							// cursor, not placed at the cursor itself. For example, with ball
							// scale 0.3 (threshold 0.6) and the cursor 2 units away, balls land at
							// 0.5, 1.0 and 1.5, leaving 0.5 < 0.6, so the loop stops.
							cloneBall.transform.position += direction * 0.5f;

							myPathBalls.Add(cloneBall);

							lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];

							// Retargeting keeps the target at index 0, which only changes if the
							// list was just emptied elsewhere.
							setTarget();

							cloneBall.SendMessage("setCar", this.gameObject);

							while(Vector2.Distance(new Vector2(clickedPoint.x, clickedPoint.z), new Vector2(lastBall.transform.position.x, lastBall.transform.position.z)) > lastBall.transform.localScale.x * 2)
							{
								GameObject cloneNextPathBall = Instantiate(pathBall);

								cloneNextPathBall.transform.position = lastBall.transform.position;
								cloneNextPathBall.transform.position += direction * 0.5f;

								myPathBalls.Add(cloneNextPathBall);

								lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];
							}
						}
					}

					if(hitGround && myPathBalls.Count == 0)
					{
						// The first ball goes exactly under the cursor, but only once the cursor
						// is more than one car width from the car.
						if(Vector2.Distance(new Vector2(clickedPoint.x, clickedPoint.z), new Vector2(transform.position.x, transform.position.z)) > transform.localScale.x)
						{
							cloneBall = Instantiate(pathBall);
							
							cloneBall.transform.position = clickedPoint;						

							myPathBalls.Add(cloneBall);

							setTarget();

							callSetSprite();

							cloneBall.SendMessage("setCar", this.gameObject);
						}
					}
		}

		if(target)
		{
			// Steering: the car turns toward its target each frame, and the forward translation
			// then carries it there.
			transform.LookAt(target.transform);
		}
	}

	public void clearPath()
	{
		if(myPathBalls != null)
		{
			foreach(GameObject myPathBall in myPathBalls)
			{
				Destroy(myPathBall);
			}
			myPathBalls.Clear();
		}

		target = null;
	}


	public void setTarget()
	{
		if(myPathBalls.Count > 0)
		{
			target = (GameObject)myPathBalls[0];
		}
		else
		{
			target = null;

			carBody.SendMessage("setFlagCarIsOnPath", false);
		}
	}

	public void collidePathBall(GameObject _obj)
	{
		// Contact with any ball other than the current target is ignored.
		if(_obj == target)
		{
			target = null;
			
			// The loop breaks after one pass, so only the front ball (index 0) is destroyed. It
			// matches the RemoveAt(0) below.
			foreach(GameObject myPathBall in myPathBalls)
			{
				Destroy(myPathBall);
				break;
			}
			
			myPathBalls.RemoveAt(0);
			
			// An empty list clears the target here and tells carBody the car is off its path.
			setTarget();
		}
	}

	public void carCrash()
	{
		clearPath();

		flagCanMove = false;
		flagCanDrawPath = false;

		managers.SendMessage("setFlagGameOver");

		GameObject cloneExplosion = Instantiate(explosion);
		cloneExplosion.transform.position = explosionPoint.transform.position;
	}

	/// <summary>
	/// Drawing is blocked before the path is cleared, so no new stroke can start. The sprite
	/// refresh waits one frame, until Update has turned the car toward the garage.
	/// </summary>
	public IEnumerator getInGarage(GameObject _garage)
	{
		flagCanDrawPath = false;

		clearPath();

		target = _garage;

		yield return null;

		callSetSprite();
	}

	public IEnumerator getOutOfGarage(GameObject _garage)
	{
		target = null;

		flagCanMove = false;

		// The car is frozen for the stored garage time before it is placed back at the garage.
		yield return new WaitForSeconds(System.Convert.ToSingle(timeInGarage));

		Vector3 angles = transform.eulerAngles;
		angles.y = _garage.transform.eulerAngles.y;
		transform.eulerAngles = angles;

		angles = transform.eulerAngles;
		// The yaw is set to the garage's yaw minus 180, so the car faces away from the garage.
		angles.y = transform.eulerAngles.y - 180;
		transform.eulerAngles = angles;

		Vector3 position = transform.position;
		position.x = _garage.transform.position.x;
		transform.position = position;

		position = transform.position;
		position.z = _garage.transform.position.z;
		transform.position = position;

		flagCanMove = true;

		// After 0.1 seconds of driving, the same reversed yaw is applied again before the sprite
		// refreshes.
		yield return new WaitForSeconds(0.1f);

		angles = transform.eulerAngles;
		angles.y = _garage.transform.eulerAngles.y - 180;
		transform.eulerAngles = angles;

		yield return null;
		
		callSetSprite();
	}

	public void readyAfterGarage(GameObject _garage)
	{
		flagCanMove = false;
		flagCanDrawPath = true;
	}

	public void uTurn()
	{
		clearPath();

		// The car turns back by a random 170 to 190 degrees, so return paths vary slightly.
		float uTurnValue = Random.Range(170f, 190f);

		Vector3 angles = transform.eulerAngles;
		angles.y = transform.eulerAngles.y - uTurnValue;
		transform.eulerAngles = angles;

		callSetSprite();
	}

	public void exitCar()
	{
		clearPath();

		GameObject cloneZedCoin = Instantiate(zedCoin, transform.position, Quaternion.identity);

		Vector3 coinAngles = cloneZedCoin.transform.eulerAngles;
		coinAngles.x = 40;
		cloneZedCoin.transform.eulerAngles = coinAngles;

		managers.SendMessage("setScore", 1);
		// The car number is sent negated.
		managers.SendMessage("playCarSound", -carNum);
		managers.SendMessage("playCoinSound");

		Destroy(spriteClone);
		Destroy(spriteCloneShadow);
		
		Destroy(this.gameObject);
	}

	public void callSetSprite()
	{
		spriteClone.SendMessage("setSprite");
		spriteCloneShadow.SendMessage("setSprite");
	}

	public IEnumerator setTargetPoint(GameObject _obj)
	{
		// The car aims at _obj for exactly one frame through Update's LookAt. The sprite refreshes
		// on that heading and the target is then dropped.
		target = _obj;

		yield return null;
		callSetSprite();
		target = null;
	}

	public void setFlagPerkExplodeActive(bool yesNo)
	{
		if(yesNo)
		{
			flagPerkExplodeActive = true;
		}
		else
		{
			flagPerkExplodeActive = false;
		}
	}

	/// <summary>
	/// Destroys the sprite and shadow clones together with the car so they are not left behind.
	/// </summary>
	public void destroy()
	{
		Destroy(spriteClone);
		Destroy(spriteCloneShadow);
		
		Destroy(this.gameObject);
	}

	public IEnumerator drawPathBay(GameObject _pathBall)
	{
		if(flagWasInGarage || flagAlreadyGreen || flagAlreadyRed)
		{
			yield break;
		}

		flagAlreadyGreen = true;

		flagDrawPath = false;

		GameObject _lastBall;

		if(myPathBalls != null)
		{
			// Trims balls drawn after _pathBall from the end. _pathBall must be in the list,
			// because trimming stops only when the last entry equals it.
			while((GameObject)myPathBalls[myPathBalls.Count-1] != _pathBall)
			{
				Destroy((Object)myPathBalls[myPathBalls.Count-1]);
				myPathBalls.RemoveAt(myPathBalls.Count-1);
			}
		}

		if(myPathBalls != null)
		{
			foreach(GameObject _pathBall1 in myPathBalls)
			{
				_pathBall1.GetComponent<Renderer>().material.color = Color.green;
			}
		}

		_lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];

		Vector3 pathBallPoint = pathBay.transform.position;

		Vector3 heading = pathBallPoint - _lastBall.transform.position;
		float distance = heading.magnitude;
		Vector3 direction = heading / distance; // This is now the normalized direction.

		// Bridges the gap from the last kept ball to pathBay with 0.5-unit steps, using the same
		// spacing rule as manual drawing.
		if(Vector2.Distance(new Vector2(pathBallPoint.x, pathBallPoint.z), new Vector2(_lastBall.transform.position.x, _lastBall.transform.position.z)) > _lastBall.transform.localScale.x * 2)
		{
			GameObject _clonePathBall = Instantiate(pathBall);
			
			_clonePathBall.GetComponent<Renderer>().material.color = Color.green;

			_clonePathBall.transform.position = _lastBall.transform.position;
			_clonePathBall.transform.position += direction * 0.5f;
			
			myPathBalls.Add(_clonePathBall);
			
			_lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];

			while(Vector2.Distance(new Vector2(pathBallPoint.x, pathBallPoint.z), new Vector2(_lastBall.transform.position.x, _lastBall.transform.position.z)) > _lastBall.transform.localScale.x * 2)
			{
				GameObject _cloneNextPathBall = Instantiate(pathBall);

				_cloneNextPathBall.GetComponent<Renderer>().material.color = Color.green;

				_cloneNextPathBall.transform.position = _lastBall.transform.position;
				_cloneNextPathBall.transform.position += direction * 0.5f;

				myPathBalls.Add(_cloneNextPathBall);
				
				_lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];
			}
		}

		pathBallPoint = garage.transform.position;

		heading = pathBallPoint - _lastBall.transform.position;
		distance = heading.magnitude;
		direction = heading / distance; // This is now the normalized direction.
		
		// Exactly four more balls step 0.5 units toward the garage. They appear one at a time,
		// about five frames' worth of time apart.
		for(int _count = 4; _count > 0; _count--)
		{
			GameObject _cloneNextPathBall = Instantiate(pathBall);
			
			_cloneNextPathBall.GetComponent<Renderer>().material.color = Color.green;

			_cloneNextPathBall.transform.position = _lastBall.transform.position;
			_cloneNextPathBall.transform.position += direction * 0.5f;

			myPathBalls.Add(_cloneNextPathBall);
			
			_lastBall = (GameObject)myPathBalls[myPathBalls.Count-1];

			yield return new WaitForSeconds(Time.deltaTime * 5);
		}
	}

	public void callBusy(int _num)
	{
		managers.SendMessage("showGarageIsBusy", _num);
	}

	public IEnumerator drawPathInRed()
	{
		// This guard omits flagWasInGarage, unlike the green variants.
		if(flagAlreadyGreen || flagAlreadyRed)
		{
			yield break;
		}

		flagAlreadyRed = true;

		flagDrawPath = false;

		if(myPathBalls != null)
		{
			foreach(GameObject _pathBall1 in myPathBalls)
			{
				_pathBall1.GetComponent<Renderer>().material.color = Color.red;
			}
		}

		yield return null;

		// carBody is told the car is off its path one frame after the path turns red.
		carBody.SendMessage("setFlagCarIsOnPath", false);
	}

	public void drawPathInGreen()
	{
		// This is the same green marking as drawPathBay, but without trimming or extending the
		// path.
		if(flagWasInGarage || flagAlreadyGreen || flagAlreadyRed)
		{
			return;
		}

		flagAlreadyGreen = true;

		flagDrawPath = false;

		if(myPathBalls != null)
		{
			foreach(GameObject _pathBall1 in myPathBalls)
			{
				_pathBall1.GetComponent<Renderer>().material.color = Color.green;
			}
		}
	}

	public void setFlagWasInGarage()
	{
		flagWasInGarage = true;
	}

	public IEnumerator stopCarGameOver()
	{
		// The loop never ends. Every second it re-clears both flags, so calls that re-enable
		// movement or drawing are overridden until the coroutine stops or the car is destroyed.
		while(true)
		{
			flagCanMove = false;
			flagCanDrawPath = false;

			yield return new WaitForSeconds(1);
		}
	}
}
