/*
 * Refreshes a UI text with the currency manager's current amount on every 31st frame rather than
 * on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnionAmountText : MonoBehaviour {

    public Text onionAmount;
    private int currentFrame;
    

    // Update is called once per frame
    void Update()
    {

        if (currentFrame < 30)
        {
            currentFrame++;
        }
        else
        {
            currentFrame = 0;
            UpdateText();
        }


    }

    private void UpdateText()
    {
        onionAmount.text = CurrencyManager.instance.currencyAmount.ToString();
    }
}
