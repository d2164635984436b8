/*
 * Turns clicks into unit spawns on one of five lines, in two ways. SpawnUnit spawns at once on the
 * line under the mouse, while SelectUnitByClick holds a pooled unit until
 * SpawnSelectedUnitOnLineClick places it. Unit numbers are one-based slots in the current player's
 * unitsP1 or unitsP2 array. Local games activate the pooled unit directly, while online games take
 * gold, send the unit with a time frame five ahead of game time, and activate it through
 * GameBehaviour.
 */
using UnityEngine;

public class UnitSpawner : MonoBehaviour {
	public Camera usedCamera;
	public Renderer lineSelected1;
	public Renderer lineSelected2;
	public Renderer lineSelected3;
	public Renderer lineSelected4;
	public Renderer lineSelected5;

	public GameObject[] unitSelectedGraphicArray;
	
	Vector3 currentMousePosition;
	int line;
	/// <summary>
	/// Pooled unit held while the player chooses a line; selectedUnitNumber and
	/// waitingForLineSelection are set and cleared together with it.
	/// </summary>
	UnitCommonBehaviour selectedUnit = null;
	bool waitingForLineSelection = false;
	int selectedUnitNumber = 0;
	public GameObject unitLineSelector;

	// Use this for initialization
	void Start () {		
		unitLineSelector.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the line selector on each frame while a selection is pending; SelectUnitByClick
		// relies on this rather than showing the selector itself.
		if(waitingForLineSelection){
			unitLineSelector.SetActive(true);
		}
	}
		
	public void SpawnUnit(int unitNumber){	
		// Drops any pending click selection first, returning its held unit to the pool.
		if(selectedUnit != null){
			UnitObjectPool.instance.PoolObject(selectedUnit.gameObject);
		}
		selectedUnit = null;
		selectedUnitNumber = 0;
		waitingForLineSelection = false;
		unitLineSelector.SetActive(false);
		HighlightUnit(0);
		//We get the mouse coordinates
		currentMousePosition = usedCamera.ScreenToWorldPoint(Input.mousePosition);
		line = 0;
		if(currentMousePosition.y > (Constants.base1Y - 40) && currentMousePosition.y < (Constants.base5Y + 40)){
			//Which line
			if(currentMousePosition.y < Constants.base1Y){
				line = 1;
			}else if(currentMousePosition.y < Constants.base2Y){
				line = 2;
			}else if(currentMousePosition.y < Constants.base3Y){
				line = 3;
			}else if(currentMousePosition.y < Constants.base4Y){
				line = 4;
			}else if(currentMousePosition.y < (Constants.base5Y + 40)){
				line = 5;
			}
			//Take the right unit from the pool
			string theUnitName;
			if(GameBehaviour.instance.player1){
				theUnitName = GameBehaviour.instance.unitsP1[unitNumber - 1].unitName;
				GameBehaviour.instance.unitsP1[unitNumber - 1].SetOnCooldown();
			}else{
				theUnitName = GameBehaviour.instance.unitsP2[unitNumber - 1].unitName;
				GameBehaviour.instance.unitsP2[unitNumber - 1].SetOnCooldown();
			}
			// Online the pooled unit only gives its name and cost, and goes back to the pool.
			UnitCommonBehaviour theUnit = UnitObjectPool.instance.GetObjectForType(theUnitName, false).GetComponent<UnitCommonBehaviour>();			
			
			//Local game
			if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){
				theUnit.Activate(line, GameBehaviour.instance.player1);		
			}else if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
				//Multiplayer				
				uint theTimeFrame = (GameBehaviour.instance.GetGameTime() + 5);
				theUnit.TakeGold(GameBehaviour.instance.player1);
				SendUnitMultiplayer(Constants.getUnitNumberFromName(theUnit.unitName), line, GameBehaviour.instance.player1, theTimeFrame);
				GameBehaviour.instance.ActivateUnitSelf((short)Constants.getUnitNumberFromName(theUnit.unitName), (short)line, theTimeFrame);
				UnitObjectPool.instance.PoolObject(theUnit.gameObject);
			}
		}			
		HighlightLine(0);
	}

	public void SelectUnitByClick(int unitNumber){
		string theUnitName;
		if(GameBehaviour.instance.player1){
			theUnitName = GameBehaviour.instance.unitsP1[unitNumber - 1].unitName;
		}else{
			theUnitName = GameBehaviour.instance.unitsP2[unitNumber - 1].unitName;
		}

		// Clicking a different slot swaps the held unit, while clicking the held slot again
		// cancels the selection.
		if(unitNumber != selectedUnitNumber){
			selectedUnitNumber = unitNumber;
			if(selectedUnit != null){
				UnitObjectPool.instance.PoolObject(selectedUnit.gameObject);
			}
			selectedUnit = UnitObjectPool.instance.GetObjectForType(theUnitName, false).GetComponent<UnitCommonBehaviour>();
			HighlightUnit(unitNumber);
			HighlightAllLines();
			waitingForLineSelection = true;
		}else{
			HighlightLine(0);
			HighlightUnit(0);
			selectedUnitNumber = 0;
			UnitObjectPool.instance.PoolObject(selectedUnit.gameObject);
			selectedUnit = null;
			waitingForLineSelection = false;
			unitLineSelector.SetActive(false);
		}
	}

	public void SpawnSelectedUnitOnLineClick(){
		//If the player clicks on a line..
		
		if(waitingForLineSelection && selectedUnit != null && selectedUnitNumber != 0){
			HighlightUnit(0);
			//We get the mouse coordinates
			currentMousePosition = usedCamera.ScreenToWorldPoint(Input.mousePosition);
			line = 0;
			if(currentMousePosition.y > (Constants.base1Y - 40) && currentMousePosition.y < (Constants.base5Y + 40)){
				//Which line
				if(currentMousePosition.y < Constants.base1Y){
					line = 1;
				}else if(currentMousePosition.y < Constants.base2Y){
					line = 2;
				}else if(currentMousePosition.y < Constants.base3Y){
					line = 3;
				}else if(currentMousePosition.y < Constants.base4Y){
					line = 4;
				}else if(currentMousePosition.y < (Constants.base5Y + 40)){
					line = 5;
				}

				if(GameBehaviour.instance.player1){
					GameBehaviour.instance.unitsP1[selectedUnitNumber - 1].SetOnCooldown();
				}else{
					GameBehaviour.instance.unitsP2[selectedUnitNumber - 1].SetOnCooldown();
				}

				//Local game
				if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){
					selectedUnit.Activate(line, GameBehaviour.instance.player1);		
				}else if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
					//Multiplayer				
					uint theTimeFrame = (GameBehaviour.instance.GetGameTime() + 5);
					selectedUnit.TakeGold(GameBehaviour.instance.player1);
					SendUnitMultiplayer(Constants.getUnitNumberFromName(selectedUnit.unitName), line, GameBehaviour.instance.player1, theTimeFrame);
					GameBehaviour.instance.ActivateUnitSelf((short)Constants.getUnitNumberFromName(selectedUnit.unitName), (short)line, theTimeFrame);
					UnitObjectPool.instance.PoolObject(selectedUnit.gameObject);
				}
			}else{
				UnitObjectPool.instance.PoolObject(selectedUnit.gameObject);
			}
		}
		
		// Runs on every path, so the selection is cleared after each line click.
		HighlightLine(0);
		waitingForLineSelection = false;
		selectedUnit = null;
		selectedUnitNumber = 0;
		unitLineSelector.SetActive(false);
	}

	public void SendUnitMultiplayer(int theUnitNumber, int theLine, bool isPlayer1, uint timeFrame){
		GameBehaviour.instance.SendUnitMultiplayerMultipleTimes(theUnitNumber, theLine, isPlayer1, timeFrame);
	}	
	
	/// <summary>
	/// Gives hover feedback by highlighting the line under the mouse with the same band test the
	/// spawns use, or clearing all lines outside the band.
	/// </summary>
	public void SelectLine(){
		currentMousePosition = usedCamera.ScreenToWorldPoint(Input.mousePosition);
		line = 0;
		if(currentMousePosition.y > (Constants.base1Y - 40) && currentMousePosition.y < (Constants.base5Y + 40)){
			//Which line
			if(currentMousePosition.y < Constants.base1Y){
				line = 1;
			}else if(currentMousePosition.y < Constants.base2Y){
				line = 2;
			}else if(currentMousePosition.y < Constants.base3Y){
				line = 3;
			}else if(currentMousePosition.y < Constants.base4Y){
				line = 4;
			}else if(currentMousePosition.y < (Constants.base5Y + 40)){
				line = 5;
			}
		}
		HighlightLine(line);
	}	

	/// <summary>
	/// Lights only the given line. A value of 0 clears all lines, and values outside 0 to 5 leave
	/// the renderers as they are.
	/// </summary>
	void HighlightLine (int line){
		if(line == 0){
			lineSelected1.enabled = false;
			lineSelected2.enabled = false;
			lineSelected3.enabled = false;
			lineSelected4.enabled = false;
			lineSelected5.enabled = false;
		}else if(line == 1){
			lineSelected1.enabled = true;
			lineSelected2.enabled = false;
			lineSelected3.enabled = false;
			lineSelected4.enabled = false;
			lineSelected5.enabled = false;
		}else if(line == 2){
			lineSelected1.enabled = false;
			lineSelected2.enabled = true;
			lineSelected3.enabled = false;
			lineSelected4.enabled = false;
			lineSelected5.enabled = false;
		}else if(line == 3){
			lineSelected1.enabled = false;
			lineSelected2.enabled = false;
			lineSelected3.enabled = true;
			lineSelected4.enabled = false;
			lineSelected5.enabled = false;
		}else if(line == 4){
			lineSelected1.enabled = false;
			lineSelected2.enabled = false;
			lineSelected3.enabled = false;
			lineSelected4.enabled = true;
			lineSelected5.enabled = false;
		}else if(line == 5){
			lineSelected1.enabled = false;
			lineSelected2.enabled = false;
			lineSelected3.enabled = false;
			lineSelected4.enabled = false;
			lineSelected5.enabled = true;
		}		
	}

	public void HighlightUnit(int unitNumber){
		// Graphics are matched by their one-based position in unitSelectedGraphicArray; 0, or a
		// number beyond the array, hides them all.
		int graphicNumber = 0;
		if(unitNumber == 0){
			foreach(GameObject unitSelectedGraphic in unitSelectedGraphicArray){
				unitSelectedGraphic.SetActive(false);
			}
		}else{
			foreach(GameObject unitSelectedGraphic in unitSelectedGraphicArray){
				graphicNumber++;
				if(unitNumber == graphicNumber){
					unitSelectedGraphic.SetActive(true);
				}else{
					unitSelectedGraphic.SetActive(false);
				}
			}
		}
	}

	void HighlightAllLines(){
		lineSelected1.enabled = true;
		lineSelected2.enabled = true;
		lineSelected3.enabled = true;
		lineSelected4.enabled = true;
		lineSelected5.enabled = true;
	}
}
