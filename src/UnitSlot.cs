/*
 * Shows one unit button and enables its event trigger only when the slot is off cooldown, has a
 * unit name, and the current player can afford the unit; the disabled overlay follows the same
 * test. FillUnitSlotUI and SetOnCooldown set the data, and Update redraws the cooldown fill on
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UnitSlot : MonoBehaviour {
	public int unitNumber;
	public string unitName;	
	public int unitGoldValue;
	public int cooldownFrames;
	public bool onCooldown;
	public Image cooldownImage;
	public EventTrigger unitEventTrigger;
	public Image unitImage;
	public Text goldValueText;
	public GameObject disabledImage;

	public float cooldownFramesCont;
	bool insufficientGold;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(onCooldown){
			UpdateCooldownSprite();
			// This class only sets cooldownFramesCont. The slot leaves cooldown once that value is
			// zero or less, so a fill done while it is at zero ends the cooldown on the next
			// frame.
			if(cooldownFramesCont <= 0){
				onCooldown = false;
			}
		}

		if((GameBehaviour.instance.player1 && GameBehaviour.instance.currentGoldP1 >= unitGoldValue) ||
		   (!GameBehaviour.instance.player1 && GameBehaviour.instance.currentGoldP2 >= unitGoldValue)){
			insufficientGold = false;
		}else{
			insufficientGold = true;
		}

		if(unitEventTrigger != null){
			if(onCooldown || insufficientGold || unitName.Equals(string.Empty)){
				unitEventTrigger.enabled = false;
				if(!disabledImage.activeSelf){
					disabledImage.SetActive(true);
				}
			}else{
				unitEventTrigger.enabled = true;
				if(disabledImage.activeSelf){
					disabledImage.SetActive(false);
				}
			}
		}
	}
	
	public void FillUnitSlotUI(int newUnitNumber, string newUnitName, int newCooldownFrames, int newUnitGoldValue){
		onCooldown = true;
		unitNumber = newUnitNumber;
		unitName = newUnitName;
		cooldownFrames = newCooldownFrames;

		unitGoldValue = newUnitGoldValue;
		goldValueText.text = unitGoldValue.ToString();

		if (!unitName.Equals(string.Empty)){
			unitImage.sprite = Resources.Load<Sprite>("UnitIcons/" + newUnitName);
		}else{
			unitImage.sprite = Resources.Load<Sprite>("UnitIcons/emptyUnit");
		}
	}

	public void SetOnCooldown(){
		cooldownFramesCont = cooldownFrames;
		onCooldown = true;
	}

	void UpdateCooldownSprite(){
		if(cooldownImage != null){
			// Shows the fraction left, so 30 of 120 frames gives a fill of 0.25.
			cooldownImage.fillAmount = cooldownFramesCont / cooldownFrames;
		}
	}
}
