/*
 * Runs one round of the game: it spawns cars on a timer that speeds up, shows bonuses, tracks the
 * score and rank achievements, and ends the round. Start resets the state and launches the
 * mySpawnTimer and spawnBonus coroutines. Other objects call in through methods such as setScore,
 * stopSpawning, giveBonus and setFlagGameOver. flagGameOver is the shared switch: once it is set,
 * both loops stop after their current wait and setScore ignores further points.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class manager_Scene : MonoBehaviour {
	public GameObject[] cars;
	public GameObject[] spawnPoints;
	public GameObject[] targetPoints;
	
	public GameObject scoreSprite;
	public GameObject[] garageProgresses;
	public GameObject perkStopTimer;
	public GameObject perkExplodeTimer;
	public GameObject[] bonuses;
	public GameObject[] redLights;
	public int[] achievements;
	public GameObject rankSprite;
	public GameObject newAchievement;

	public GameObject pauseButton;
	public GameObject gameOver;
	public GameObject tutorial1;
	public GameObject tutorial2;
	public GameObject[] busy ;
	
	public AudioSource soundCar1;
	public AudioSource soundCar2;
	public AudioSource soundCar3;
	public AudioSource soundCar4;
	public AudioSource soundBG;
	public AudioSource soundCarCrash;
	public AudioSource soundCoin;
	
	public GameObject explosion;
	
	private int score;
	private bool flagGameOver;
	private int numOfCarsToSpawn = 1;
	public float spawnInterval = 20;
	private int spawnPointsLength;
	private int carsLength;
	private int targetsLength;
	/// <summary>
	/// Holds one flag per spawn point, using the same indices as spawnPoints and targetPoints; a
	/// flag is false while setPointAvailability blocks that point.
	/// </summary>
	public bool[] flagSpawnPointsAvailable;
	private int lastCarNum = -1;
	private bool flagStopSpawning;
	private int stopSpawningInterval = 15;
	private float garageProgressTime; 
	private float spawnSpeed = 0.3f;
	
	public virtual void  Awake (){
	}
	
	public virtual IEnumerator  Start (){
		if (GameObject.Find("MUSIC_BG")) Destroy(GameObject.Find("MUSIC_BG"));
		
		if (PlayerPrefs.GetInt("SOUND") == 1) soundBG.Play();
		
		spawnPointsLength = spawnPoints.Length;
		carsLength = cars.Length;
		targetsLength = targetPoints.Length;
		// U11 is the number of seconds spawning pauses after stopSpawning.
		stopSpawningInterval = EncryptedPlayerPrefs.GetInt("U11");
		score = 0;
		setScore(0);
		for (int i = 0; i < spawnPointsLength;i++) {
			flagSpawnPointsAvailable[i] = true;
		}
		
		yield return null;
		StartCoroutine(mySpawnTimer());
		StartCoroutine(spawnBonus());
		if (PlayerPrefs.GetInt("TUTORIAL_1", 1) == 1) StartCoroutine(showTutorial(1));
	}
	
	public virtual IEnumerator  mySpawnTimer (){
		// Each cycle spawns cars, then waits spawnInterval whole seconds one at a time, so
		// stopSpawning can cut the wait short. It then shortens the interval by spawnSpeed, down
		// to a floor of 7. Example: 20 gives 20 waits, then 19.7, whose cast gives 19 waits next
		// time.
		while (!flagGameOver) {
			StartCoroutine(spawnCars(numOfCarsToSpawn));
			int _interval = (int)spawnInterval;
			
			while (_interval > 0 && !flagStopSpawning) {
				yield return new WaitForSeconds(1);
				_interval--;
			}
			
			spawnInterval -= spawnSpeed;
			if (spawnInterval < 7) {
				 spawnInterval = 7;
				 print ("!!!!spawnInterval = 7");
				 }
			
			// After a stop, spawning resumes only after stopSpawningInterval seconds; the red
			// lights turn off and the interval grows by 3, capped at 15.
			if (flagStopSpawning) {
				print ("stop spawning");
				yield return new WaitForSeconds(stopSpawningInterval);
				foreach (GameObject element in redLights) {
					element.SetActive(false);
				}

				print ("start spawning");
				flagStopSpawning = false;
				spawnInterval += 3;
				if (spawnInterval > 15) spawnInterval = 15;
			}
		}
	}
	
	public virtual IEnumerator  spawnCars ( int _numOfCarsToSpawn  )  {
		int i = 1;
		while (i <= _numOfCarsToSpawn) {
			var _randomCarNum = Random.Range(0, carsLength);
			while (_randomCarNum == lastCarNum) {//to avoid same cars spawning one by one
				_randomCarNum = Random.Range(0, carsLength);
				yield return null;
			}
			// Index 2 is rerolled when Random.Range(0,10) gives 6 to 9, a 4-in-10 chance, and the
			// reroll can land on any index.
			if (_randomCarNum == 2 && Random.Range(0,10) > 5) _randomCarNum = Random.Range(0, carsLength);
			// While the first tutorial is pending, car 3 is always chosen; showTutorial clears
			// that flag after one second.
			if (PlayerPrefs.GetInt("TUTORIAL_1", 1) == 1) _randomCarNum = 3;

			var _randomSpawnPointNum = Random.Range(0, spawnPointsLength);
			// Random points are tried one frame apart until an available one turns up; if all are
			// blocked, this waits until setPointAvailability frees one.
			while (!flagSpawnPointsAvailable[_randomSpawnPointNum]) {
				_randomSpawnPointNum = Random.Range(0, spawnPointsLength);
				yield return null;
			}
			// A car of index 2 blocks its spawn point for 15 seconds.
			if (_randomCarNum == 2) StartCoroutine(setPointAvailability(_randomSpawnPointNum));
			
			GameObject _carClone;


			_carClone = Instantiate(cars[_randomCarNum], 
									spawnPoints[_randomSpawnPointNum].transform.position, 
									spawnPoints[_randomSpawnPointNum].transform.rotation);


		

			// The target has the same index as the spawn point, so each spawn point has its
			// matching destination.
			_carClone.SendMessage("setTargetPoint", targetPoints[_randomSpawnPointNum]);
			
			lastCarNum = _randomCarNum;
			playCarSound(lastCarNum + 1);
			i++;
		}
	}
	
	public virtual IEnumerator  setFlagGameOver (){
		if (flagGameOver) yield break;  //only one monster can call this method
		flagGameOver = true;
		print("score: " + score);
		PlayerPrefs.SetInt("SCORE", score);
		
		// The round score is added to the running ZEDS total.
		EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") + score);
		
		pauseButton.SetActive(false);
		
		if (GameObject.Find("button_PerkStop"))	GameObject.Find("button_PerkStop").SetActive(false);
		if (GameObject.Find("button_PerkExplode")) GameObject.Find("button_PerkExplode").SetActive(false);
		if (GameObject.Find("button_PerkSpeed")) GameObject.Find("button_PerkSpeed").SetActive(false);
		if (GameObject.Find("button_PerkSpeed5x")) GameObject.Find("button_PerkSpeed5x").SetActive(false);
		
		if (score > EncryptedPlayerPrefs.GetInt("BEST_SCORE")) EncryptedPlayerPrefs.SetInt("BEST_SCORE", score);
		
		GameObject[] _cars = null;
		_cars = GameObject.FindGameObjectsWithTag("explodable");
		foreach (GameObject element in _cars) {
			element.SendMessage("stopCarGameOver");
		}
		
		if (PlayerPrefs.GetInt("SOUND") == 1) soundCarCrash.Play();
		// OnGameOver goes to the other components on this GameObject. After 2 seconds the MyAds
		// object is asked for an interstitial, and one second later the game-over screen is
		// created.
		SendMessage("OnGameOver");
		yield return new WaitForSeconds(2);
		GameObject.Find("MyAds").SendMessage("ShowInterstitialOnGameOver");
		yield return new WaitForSeconds(1);
		Instantiate(gameOver);
	}
	
	public virtual void showAdsOnPauseScreen (){
		GameObject.Find("MyAds").SendMessage("ShowInterstitialOnGameOver");
	}
	
	public virtual IEnumerator  setPointAvailability ( int _num  )  {
		flagSpawnPointsAvailable[_num] = false;
		yield return new WaitForSeconds(15);
		flagSpawnPointsAvailable[_num] = true;
	}
	
	public virtual void  stopSpawning (){
		// This cuts the current wait in mySpawnTimer short; mySpawnTimer turns the red lights off
		// again.
		flagStopSpawning = true;
		
		foreach (GameObject element in redLights) {
			element.SetActive(true);
		}
	}
	
	public virtual void  setScore ( int _addToScore  ){
		if (flagGameOver) return;
		score += _addToScore;
		if (score < 0) score = 0;
		scoreSprite.SendMessage("drawSpriteDigits", score.ToString());
		// The rank is one less than the first index whose threshold is above the score, at most
		// 15. Example with thresholds 0, 10, 25: a score of 12 passes 0 and 10, stops at 25 with
		// _rank 2, and ends as rank 1.
		int _rank = 0;
		while (score >= achievements[_rank]) {
			_rank++;
			if (_rank == 16){
				break;
			}
		}
		_rank--;
		if (_rank < 0) _rank = 0;
		// Each rank is announced only the first time it is reached, tracked by its ACHIEVEMENT
		// key.
		if (EncryptedPlayerPrefs.GetInt("ACHIEVEMENT" + _rank) !=1) {
			EncryptedPlayerPrefs.SetInt("ACHIEVEMENT" + _rank, 1);
			rankSprite.SendMessage("setRankSprite", _rank);
			GameObject clone = Instantiate(newAchievement);
		}
	}
	
	public virtual void  drawProgress ( string _carName  ){
		// The fourth character of the car's name is a 1-based digit: "2" reads U32 for the time
		// and shows garageProgresses[1].
		int _num = int.Parse(_carName.Substring(3, 1));
		garageProgressTime = EncryptedPlayerPrefs.GetInt("U3"+_num);
		garageProgresses[_num - 1].SetActive(true);
		garageProgresses[_num - 1].SendMessage("setTimeInGarage", garageProgressTime);
	}
	
	public virtual void  undrawProgress ( string _carName  ){
		int _num = int.Parse(_carName.Substring(3, 1));
		garageProgresses[_num - 1].SendMessage("undraw");
	}
	
	public virtual void  giveBonus ( string _bonusName  ){
		if (_bonusName == "BonusZed"){
			// A coin bonus adds one point directly, bypassing setScore's game-over guard and rank
			// check.
			score ++;
			scoreSprite.SendMessage("drawSpriteDigits", score.ToString());
		} else if (_bonusName == "BonusTime") {
			if (perkStopTimer.activeSelf ) perkStopTimer.SendMessage("addBonusTime");
			if (perkExplodeTimer.activeSelf ) perkExplodeTimer.SendMessage("addBonusTime");
		}
	}
	
	public virtual IEnumerator  spawnBonus (){
		// U41 is read once as a percentage: the default 40 gives a 0.4 chance every 30 seconds.
		var _chance = 0.01f * EncryptedPlayerPrefs.GetInt("U41");
		while (!flagGameOver) {
			yield return new WaitForSeconds(30);
			if (Random.Range(0,1f) <= _chance) {
				var _bonusNum = Random.Range(0, bonuses.Length);
				var _bonusPos = bonuses[_bonusNum].transform.position;
				// The bonus is shown up to 2 units off its home on x and z for 15 seconds, then
				// hidden and moved back; the next 30-second wait starts only after that.
				Vector3 _shiftedPos = bonuses[_bonusNum].transform.position;
				_shiftedPos.x = _shiftedPos.x + Random.Range(-2f, 2f);
				_shiftedPos.z = _shiftedPos.z + Random.Range(-2f, 2f);
				bonuses[_bonusNum].transform.position = _shiftedPos;
				bonuses[_bonusNum].SetActive(true);
				yield return new WaitForSeconds(15);
				bonuses[_bonusNum].SetActive(false);
				bonuses[_bonusNum].transform.position = _bonusPos;
			}
		}
	}
	
	public virtual IEnumerator  showTutorial ( int _num  ){
		if (_num == 1){
			Instantiate(tutorial1); 
			yield return new WaitForSeconds(1);
			// Setting TUTORIAL_1 to -1 ends the forced car choice in spawnCars and skips this
			// tutorial on later starts.
			PlayerPrefs.SetInt("TUTORIAL_1", -1);
		} else {
			Instantiate(tutorial2); 
			PlayerPrefs.SetInt("TUTORIAL_2", -1);
		}
	}
	
	public virtual void  playCarSound ( int _carNum  ){
		if (_carNum == 1) {
			if (PlayerPrefs.GetInt("SOUND") == 1) soundCar1.Play();
		} else if (_carNum == 2) {
			if (PlayerPrefs.GetInt("SOUND") == 1) soundCar2.Play();
		} else if (_carNum == 3) {
			if (PlayerPrefs.GetInt("SOUND") == 1) soundCar3.Play();
		} else if (_carNum == 4) {
			if (PlayerPrefs.GetInt("SOUND") == 1) soundCar4.Play();
		}
	}
	
		
	public virtual void  playCoinSound (){
			if (PlayerPrefs.GetInt("SOUND") == 1) soundCoin.Play();
	}
	
	public virtual void  setSOUND ( int _onOff  ){
		if (_onOff == 1) soundBG.Play();
		else {
			soundBG.Stop();
			soundCarCrash.Stop();
		}
	}
	
	public virtual IEnumerator  showGarageIsBusy ( int _num  ){
		var _pos = busy[_num].transform.position;
		float _delta = 0;
		busy[_num].SetActive(true);
		SpriteRenderer _renderer = busy[_num].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		// For 1.6 seconds the marker rises one unit per second while its alpha drops by 0.75 per
		// second, about 1.2 in total. Alpha and position are then restored for its next use.
		while (_delta < 1.6f) {
		 	_delta += Time.deltaTime;
			Vector3 _busyPos = busy[_num].transform.position;
			_busyPos.y += Time.deltaTime;
			busy[_num].transform.position = _busyPos;
			Color _color = _renderer.color;
			_color.a -= Time.deltaTime * 0.75f;
			_renderer.color = _color;
			yield return null;
		}
		Color _finalColor = _renderer.color;
		_finalColor.a = 1;
		_renderer.color = _finalColor;
		busy[_num].SetActive(false);
		busy[_num].transform.position = _pos;
	}
	
	public virtual void  drawPerkExplosion ( Vector3 _carPos  ){
		var _perkExplosion = Instantiate(explosion);
		_perkExplosion.transform.position = _carPos;
		_perkExplosion.SendMessage("fadeOutExplosion");
	}
}
