/*
 * UI button handlers that pass each request to the shared MultiplayerController singleton, playing
 * a select sound where needed. Surrender sends the surrender message, calls BaseTakeDamage with
 * the negated player flag and 9999 (the same call the receiver makes for a surrender message), and
 * marks the surrender in the scene loader. PostScore signs in first and posts the score only once
 * sign-in succeeds.
 */
using UnityEngine;

public class MultiplayerButtonFunctions : MonoBehaviour {

    public void StartArena()
    {
        MultiplayerController.Instance.SignInAndStartMPGame();
        
    }

    public void SignIn()
    {
        MultiplayerController.Instance.SignIn();
       
    }

    public void SignOut()
    {
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            MultiplayerController.Instance.SignOut();
        }
    }

    public void CancelSearch()
    {
        SoundFunctions.PlaySelect();
        MultiplayerController.Instance.StopMatchMaking();
      
    }

    /// <summary>
    /// Copies the current authentication state into the main menu's loggedIn flag.
    /// </summary>
    public void CheckLoggedIn()
    {
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            UnitSlotsMainMenu.instance.loggedIn = true;
        }
        else
        {
            UnitSlotsMainMenu.instance.loggedIn = false;
        }
    }

    public void Surrender()
    {
        SoundFunctions.PlaySelect();
       // My surrender
        MultiplayerController.Instance.SendSurrender(GameBehaviour.instance.player1);
        GameBehaviour.instance.BaseTakeDamage(!GameBehaviour.instance.player1, 9999f);
        GameSceneLoader.Instance.SetSurrender(true);
    }

    public void PostScore()
    {
        SoundFunctions.PlaySelect();
        MultiplayerController.Instance.SignIn(MultiplayerController.Instance.PostScore);
    }

}
