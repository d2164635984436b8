/*
 * Keeps this object's Image showing the icon of the unit currently selected in the shop, loading
 * the sprite again only when the selected name changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssingUnitImage : MonoBehaviour {

    private string unitToAssignName = string.Empty;
	
	// Update is called once per frame
	void Update () {

        if (!unitToAssignName.Equals(UnitSlotsMainMenu.instance.unitSelectedFromShop.unitName))
        {
            unitToAssignName = UnitSlotsMainMenu.instance.unitSelectedFromShop.unitName;
            GetComponent<Image>().sprite = Resources.Load<Sprite>("UnitIcons/" + unitToAssignName);
        }

	
	}
}
