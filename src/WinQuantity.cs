/*
 * Displays the saved multiplayerWins count, or 0 if unset, in this object's Text.
 */
using UnityEngine;

public class WinQuantity : MonoBehaviour
{
	void Start()
	{
		GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("multiplayerWins", 0).ToString();
	}
}
