using UnityEngine;
using System.Collections;

/// <summary>
/// Shared unit state: stats, lane, animation state, team setup, HP bar, slowing and returning to
/// the pool.
/// </summary>
public class UnitCommonBehaviour : MonoBehaviour
{			
	//UNIT STATS
	public float speed;
	public float damage;
	public float attackSpeed;
	public float hpMax;
	public float currentHp;
	
	//SPAWNING POSITION
	private Vector3 spawnPoint;
	
	//LINE AND STATE (ANIMATION)
	public int line;
	
	/// <summary>
	/// State codes are compared by value; each one must stay unique for UpdateAnimation to pick one
	/// clip.
	/// </summary>
	public int walking = 1;
	public int attacking = 2;
	public int dying = 3;
	public int special = 4;
	public int releasingAttack = 5;
	public int emerging = 6;
	public int currentState;
	public int none;
		
	//ANIMATOR
	private tk2dBaseSprite sprite;
	private tk2dSpriteAnimator animator;
	
	public Transform theTransform;
	private Vector3 addToPosition;
	/// <summary>
	/// At 45 the HP bar is hidden; setting it to 0 shows the bar for 45 unpaused frames.
	/// </summary>
	private int showHpBarFrame = 45;
	/// <summary>
	/// At 30 the unit is not slowed; Slow sets it to 0 and Update counts back up.
	/// </summary>
	private int slowFrames = 30;
	
	public bool isActive;
	public bool isPlayer1;
	public bool isAttackingBase; 
	
	public Transform HpBar; //This holds the red bar that shows the HP of the unit
	private Renderer HpBarRenderer; //This is the renderer of the HPBar object
	
	public int goldCost;
	public string unitName;
	private uint timeSpawned;
	
	public tk2dBaseSprite minimapSprite;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( !GameBehaviour.instance.isPaused ) {
			if (isActive) {	
				UpdateAnimation();
				
				if (currentState == walking) {
					theTransform.position += addToPosition;
				}
				
				// This catches HP that reached zero without going through TakeDamage, such as a
				// direct write to currentHp.
				if(currentHp <= 0.0f && currentState != dying){
					currentState = dying;
				}
				
				if(showHpBarFrame < 45){
					showHpBarFrame++;
					HpBarRenderer.enabled = true;
					
				} else if(HpBarRenderer.enabled){
					HpBarRenderer.enabled = false;
				}
			} 
			
			// The slow timer keeps running even while the unit is inactive, so the coroutine
			// waiting on it always ends.
			if(slowFrames < 30){
				slowFrames++;
			}
		}
	}
		
	//Called from ActivateUnitController, in order to take the gold. 
	public bool TakeGold(bool player1){
		// Returns true when the player cannot pay; nothing is deducted in that case.
		bool cantTakeGold = false;
		if(player1){
			if(GameBehaviour.instance.currentGoldP1 < goldCost){
				cantTakeGold = true;
			} else {
				GameBehaviour.instance.currentGoldP1-=goldCost;
			}
		} else {
			if(GameBehaviour.instance.currentGoldP2 < goldCost){
				cantTakeGold = true;
			} else {
				GameBehaviour.instance.currentGoldP2-=goldCost;
			}
		}
		return cantTakeGold;
	}
	
	public void Activate (int newLine, bool player1)
	{
		bool cantTakeGold = false;
		// Gold is charged only in game mode 0; in other modes the unit is always free.
		if (GameSceneLoader.Instance.getGameMode () == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
			cantTakeGold =  TakeGold(player1);
		}

		//Each unit can detect if it is player1 or not before it gets added to the combat.
		//The Unity Tags and layers determine the team, so units hit the other team members
		
		//There are 2 hurtbox layers: player1hurtbox player2hurtbox
		if(player1){
			isPlayer1 = true;
			minimapSprite.color = Color.green; // This is the minimap color to discern if the unit is player1 or player2
		} else {
			isPlayer1 = false;
			minimapSprite.color = Color.red;
		}
		 
		// A unit that cannot be paid for goes straight back to the pool without being placed.
		if (!cantTakeGold) {
			theTransform = GetComponent<Transform>();
			sprite = GetComponent<tk2dBaseSprite>();
			animator = GetComponent<tk2dSpriteAnimator>();
			HpBarRenderer = HpBar.GetComponent<Renderer>();
			//Set the unit invisible until it's placed, then it becomes visible
			sprite.SortingOrder = 0;
			sprite.color = Constants.transparentWhite;
			currentHp = hpMax;
			currentState = walking;
			showHpBarFrame = 45;
			HpBar.GetComponent<tk2dBaseSprite>().color = Color.green;
			isAttackingBase = false;
			
			int playerStartX = 0;
			if(isPlayer1){
				theTransform.tag = Constants.player1HurtBoxTag;
				theTransform.gameObject.layer = Constants.player1HurtBoxLayer;
				playerStartX = Constants.player1StartX;
				theTransform.localScale = Constants.scaleRight;
				// Movement per frame is 0.1 times speed, signed by team, so speed 5 moves 0.5
				// units per frame.
				addToPosition = new Vector3(0.1f*speed,0,0f);
			} else{
				theTransform.tag = Constants.player2HurtBoxTag;
				theTransform.gameObject.layer = Constants.player2HurtBoxLayer;
				playerStartX = Constants.player2StartX;
				theTransform.localScale = Constants.scaleLeft;
				addToPosition = new Vector3(-0.1f*speed,0,0f);
			}
			
			line = newLine;

			// Here we time the units spawnpoint to make their deployment not so synchronous.
			int yOffset = 2;

			if (GameSceneLoader.Instance.getGameMode () == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
				// Range(1,6) gives an offset from 1 to 5; other modes always use 2.
				yOffset = Random.Range(1,6);
			}

			// A lane outside 1 to 5 keeps the spawn point from the unit's previous use.
			if(newLine == 1){
				spawnPoint = new Vector3(playerStartX,Constants.base1Y + yOffset,0);
			} else if( newLine == 2){
				spawnPoint = new Vector3(playerStartX,Constants.base2Y + yOffset,0);
			} else if( newLine == 3){
				spawnPoint = new Vector3(playerStartX,Constants.base3Y + yOffset,0);
			} else if( newLine == 4){
				spawnPoint = new Vector3(playerStartX,Constants.base4Y + yOffset,0);
			} else if( newLine == 5){
				spawnPoint = new Vector3(playerStartX,Constants.base5Y + yOffset,0);
			}
			
			theTransform.position = spawnPoint;
			// A higher y gives a lower sorting order, so units lower on the screen draw in front.
			sprite.SortingOrder = Mathf.RoundToInt(theTransform.position.y)*-1; //So we avoid the sorting problem
			
			//Set the unit visible again
			sprite.color = Constants.white;
			isActive = true;
			
			if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
				GameBehaviour.instance.AddUnitToAllUnitsList(GetComponent<UnitCommonBehaviour>());
				
			}
		} else {
			UnitObjectPool.instance.PoolObject(gameObject);
		}
	}
	
	/// <summary>
	/// Activates the unit in place.			This is used for spawning units from a tower, without paying gold for them.
	/// </summary>
	/// <param name="newLine">New line.</param>
	/// <param name="player1">player 1 is true, player 2 is false</param>
	/// <param name="newPositionX">New position x.</param>
	public void ActivateInPlace (int newLine, bool player1, float newPositionX)
	{

		//Each unit can detect if it is player1 or not before it gets added to the combat.
		//The Unity Tags and layers determine the team, so units hit the other team members
		
		if(player1){
			isPlayer1 = true;
			minimapSprite.color = Color.green; 
		} else {
			isPlayer1 = false;
			minimapSprite.color = Color.red;
		}
	
		theTransform = GetComponent<Transform>();
		sprite = GetComponent<tk2dBaseSprite>();
		animator = GetComponent<tk2dSpriteAnimator>();
		HpBarRenderer = HpBar.GetComponent<Renderer>();
		//Set the unit invisible until it's placed, then it becomes visible
		sprite.SortingOrder = 0;
		sprite.color = Constants.transparentWhite;
		currentHp = hpMax;
		currentState = emerging;
		showHpBarFrame = 45;
		HpBar.GetComponent<tk2dBaseSprite>().color = Color.green;
		isAttackingBase = false;
		
		int playerStartX = 0;
		if(isPlayer1){
			theTransform.tag = Constants.player1HurtBoxTag;
			theTransform.gameObject.layer = Constants.player1HurtBoxLayer;
			// Both teams spawn at the given x, rounded to a whole number.
			playerStartX = Mathf.RoundToInt(newPositionX);
			theTransform.localScale = Constants.scaleRight;
			addToPosition = new Vector3(0.1f*speed,0,0f);
		} else{
			theTransform.tag = Constants.player2HurtBoxTag;
			theTransform.gameObject.layer = Constants.player2HurtBoxLayer;
			playerStartX = Mathf.RoundToInt(newPositionX);
			theTransform.localScale = Constants.scaleLeft;
			addToPosition = new Vector3(-0.1f*speed,0,0f);
		}
		
		line = newLine;

		// Here we time the units spawnpoint to make their deployment a not so synchronous effect
		int yOffset = 2;

		if (GameSceneLoader.Instance.getGameMode () == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
			yOffset = Random.Range(1,6);
		}

		if(newLine == 1){
			spawnPoint = new Vector3(playerStartX,Constants.base1Y + yOffset,0);
		} else if( newLine == 2){
			spawnPoint = new Vector3(playerStartX,Constants.base2Y + yOffset,0);
		} else if( newLine == 3){
			spawnPoint = new Vector3(playerStartX,Constants.base3Y + yOffset,0);
		} else if( newLine == 4){
			spawnPoint = new Vector3(playerStartX,Constants.base4Y + yOffset,0);
		} else if( newLine == 5){
			spawnPoint = new Vector3(playerStartX,Constants.base5Y + yOffset,0);
		}
		
		theTransform.position = spawnPoint;
		sprite.SortingOrder = Mathf.RoundToInt(theTransform.position.y)*-1; //So we avoid the sorting problem
		
		//Set the unit visible again
		sprite.color = Constants.white;
		isActive = true;
		
		if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
			GameBehaviour.instance.AddUnitToAllUnitsList(GetComponent<UnitCommonBehaviour>());
		}
	}
	
	//Change animations from one clip to another. Called in update
	public void UpdateAnimation(){
		if (currentState == walking) {
			//This will play the animation of walking
			if(!animator.IsPlaying("Walking")){
				animator.Play("Walking");
			}
		} else if(currentState == attacking){
			//This will play the animation of attacking
			if(!animator.IsPlaying("Attacking")){
				animator.Play("Attacking");
			}
		} else if(currentState == releasingAttack){
			//This will play the animation of releasing
			if(!animator.IsPlaying("ReleasingAttack")){
				animator.Play("ReleasingAttack");
			}
		} else if(currentState == emerging){
			//This will play the emerging animation
			if(!animator.IsPlaying("Emerging")){
				animator.Play("Emerging");
				// The callback is only set here; it is not cleared afterwards, so every later clip
				// finish also calls OnAnimationFinish.
				animator.AnimationCompleted = OnAnimationFinish;
			}
		}else if(currentState == dying){
			//This will play the animation of dying
			if(!animator.IsPlaying("Dying")){
				//If the unit is not a skeleton, it will emit a short sound
				if(!unitName.Equals("Skeleton")){
					SoundFunctions.PlayDeathRandom();
				} 
				animator.Play("Dying");
                // Clearing isActive ensures the death sound, the bounty and the fade run only
                // once.
                isActive = false;
				// The opposing player receives one fifth of the gold cost, using integer division,
				// so a cost of 12 pays 2.
				GameBehaviour.instance.AddGold(!isPlayer1,goldCost/5,theTransform.position);
				StartCoroutine(FadeAndRecycle());
			}
		}
	}
	void OnAnimationFinish(tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip)
	{
		if(clip.name.Equals("Emerging")){
			currentState = walking;
		}
	}
	
	IEnumerator FadeAndRecycle () {
		float currentFrame = 0.0f;
		// The fade is held for 60 frames, counted even while paused, before fading starts.
		while( currentFrame < 60.0f ){
			yield return null;
			currentFrame++;
		}
		
		float lerp = 0.0f;
		while( lerp < 1.0f ){
			yield return null;
			if( !GameBehaviour.instance.isPaused ) {
				// A step of 0.02 fades the unit out in about 50 unpaused frames.
				lerp+=0.02f;
				sprite.color = Color.Lerp (Constants.white, Constants.transparentWhite, lerp);
			}
		}
		UnitObjectPool.instance.PoolObject(gameObject);
	}
	
	public void TakeDamage(float damageTaken){
		// HP may go negative; the bar is clamped to zero below.
		currentHp = currentHp - damageTaken;
		StartCoroutine(MakeSpriteRed());
		if (currentHp > 0 ) {
			HpBar.localScale = new Vector3(currentHp/hpMax,1,1);
			//Apply yellow / red tints to the damaged HP bar
			if(currentHp/hpMax < 0.25f){
				HpBar.GetComponent<tk2dBaseSprite>().color = Color.red;
			} else if(currentHp/hpMax < 0.5f){
				HpBar.GetComponent<tk2dBaseSprite>().color = Color.yellow;
			}
			showHpBarFrame = 0;
		} 
		if (currentHp <= 0) {
			HpBar.localScale = new Vector3(0,1,1);
			currentState = dying;
			// Moving the unit to the ignore layer removes it from all later overlap scans.
			theTransform.gameObject.layer = Constants.ignoreAllLayer;
		}
	}

    public void Heal(float hpHealed)
    {
        // Dead units cannot be healed; the result is capped at hpMax.
        if (currentHp > 0 ) {
			if(currentHp < hpMax){
				currentHp = currentHp + hpHealed;
			}
			if (currentHp > hpMax) {
				currentHp  = hpMax;
			}
            StartCoroutine(MakeSpriteGreen());
            HpBar.localScale = new Vector3(currentHp/hpMax, 1, 1); 
            //Apply green / yellow / red tints to the damaged HP bar
            if (currentHp / hpMax < 0.25f)
            {
                HpBar.GetComponent<tk2dBaseSprite>().color = Color.red;
            }
            else if (currentHp / hpMax < 0.5f)
            {
                HpBar.GetComponent<tk2dBaseSprite>().color = Color.yellow;
            } else {
				HpBar.GetComponent<tk2dBaseSprite>().color = Color.green;
			}
            showHpBarFrame = 0;
		}		
	}
	
	public void Slow(){
		if(isPlayer1){
				addToPosition = new Vector3(0.025f*speed,0,0f);
			} else {
				addToPosition = new Vector3(-0.025f*speed,0,0f);
			}
		// Calling Slow again resets the timer, but each call starts its own coroutine, and the
		// first one to finish restores full speed.
		slowFrames = 0;
		StartCoroutine(MakeSpriteBlueAndReturnToNormalSpeed());
	}
	
	private void ReturnToNormalSpeed(){
		if(isPlayer1){
				addToPosition = new Vector3(0.1f*speed,0,0f);
			} else {
				addToPosition = new Vector3(-0.1f*speed,0,0f);
			}
	}
		
	IEnumerator MakeSpriteRed () {
		float currentFrame = 0.0f;
		sprite.color = Color.red;
		while( currentFrame < 6.0f ){
			yield return null;
			if( !GameBehaviour.instance.isPaused ) {
				currentFrame++;
			}
		}
		// The color is only restored if no other tint has replaced the red in the meantime.
		if(sprite.color == Color.red){
			sprite.color = Constants.white;
		}
	}
	
	IEnumerator MakeSpriteGreen () {
		float currentFrame = 0.0f;
		sprite.color = Color.green;
		while( currentFrame < 6.0f ){
			yield return null;
			if( !GameBehaviour.instance.isPaused ) {
				currentFrame++;
			} 
		}
		if(sprite.color == Color.green){
			sprite.color = Constants.white;
		}
	}
	
	IEnumerator MakeSpriteBlueAndReturnToNormalSpeed(){
		sprite.color = Constants.frozenUnitColor;
		// This waits on the slowFrames counter in Update, which keeps counting while the unit is
		// inactive, so the coroutine always ends.
		while(slowFrames < 30){
			yield return null;
		}
		if(sprite.color == Constants.frozenUnitColor){
			sprite.color = Constants.white;
		}
		ReturnToNormalSpeed();
	}
	
	public void SetTimeSpawned(uint newTimeSpawned){
		timeSpawned = newTimeSpawned;
	}
	
	public uint TimeSpawned{
		get{return timeSpawned;}
	}
	
	public void AskExistsOnTheOtherSide(){
		short unitNumber = (short)Constants.getUnitNumberFromName(unitName);
		MultiplayerController.Instance.SendUnitCheck(unitNumber,timeSpawned,isPlayer1);
	}
	
	public bool IsInsideBase(int steps){
		if(isPlayer1){
			// This counts as inside the base only while the unit is behind its own base edge minus
			// the step margin and still at full HP.
			if(theTransform.position.x < Constants.baseP1X - steps && currentHp == hpMax){ 
				return true; 
			} else {
				return false;
			}
		} else {
			if(theTransform.position.x > Constants.baseP2X + steps && currentHp == hpMax){ 
				return true; 
			} else {
				return false;
			}
		}
	}
}
