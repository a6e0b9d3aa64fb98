/*
 * Main menu start-up and buttons. On Android, Start sets up Google Play Games with a default
 * configuration, signs in if needed and reports the result through warningMessage. Continue is
 * shown only when Core.CheckForGameSave finds a save; on Android it also needs the
 * write-external-storage permission, which is requested if missing. Continue loads scene 1 only
 * when a save exists; New Game clears Core.LoadGameOnStart first, then loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenu : MonoBehaviour {

    public GameObject ContinueButton;
    public GameObject RequestPermission;

    public  WarningMessagebox warningMessage;


    private const string STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";

    void Start()
    {
        ActivateContinueButton();
        if (Application.platform == RuntimePlatform.Android)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.
                Builder().Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();

            if (!PlayGamesPlatform.Instance.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.Authenticate(SignInCallBack, false);
            }
            else
            {
                warningMessage.GreenMessage("Great!,you are already signed in!", 2f);
            }


        }
    }

    void SignInCallBack(bool success)
    {
        if(success)
        {
            warningMessage.GreenMessage("You've signed in!", 2f);
        }
        else
        {
            warningMessage.WarningMessage("Failed to sign in,online gamesave and multiplayer will not be available!");
        }


    }

    
    public void ActivateContinueButton()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            // Permission already granted: hide the request prompt and check for a save now.
            if (AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION))
            {
                RequestPermission.SetActive(false);
                if (Core.CheckForGameSave())
                {
                    ContinueButton.SetActive(true);
                }
            }
            else
            {


                // The request runs asynchronously, so the button state is set later in one of
                // these callbacks. Granting repeats the granted-branch checks; denying shows
                // RequestPermission and a warning.
                AndroidPermissionsManager.RequestPermission(new string[] { STORAGE_PERMISSION }, new AndroidPermissionCallback(
                            (string grantedPermission) => {
                               
                                // The permission was granted.
                                if (Core.CheckForGameSave())
                                {
                                    ContinueButton.SetActive(true);
                                }
                                RequestPermission.SetActive(false);

                            },
                            (string deniedPermission) => {
                               
                                RequestPermission.SetActive(true);
                                warningMessage.WarningMessage("Please allow Read and Write Permisson to Save/Load Game");
                                // The permission wasn't granted.
                            }));
            }
        }
        else if (Core.CheckForGameSave())
        {
            // Other platforms need no permission, only an existing save.
            ContinueButton.SetActive(true);
        }




    }

    public void ContinueGame()
    {
        // Checked again at click time, so without a save the button does nothing.
        if (Core.CheckForGameSave())
        {
            SceneLoader.Instance.LoadScene(1);
           
        }
    }

    public void StartNewGame()
    {
        // New games clear the flag; ContinueGame leaves it as it is.
        Core.LoadGameOnStart = false;

        SceneLoader.Instance.LoadScene(1);

       

    }

    public void Quit()
    {
        Application.Quit();
    }

    
	// Update is called once per frame
	void Update () {



    }
}
