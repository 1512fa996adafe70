/*
 * Handles the home scene's back key and buttons. Escape quits from the home panel or goes from the
 * donation panel back to home, and the buttons load the game scene or open the leaderboard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroController : MonoBehaviour
{
    public GameObject HomePanel;
    public GameObject DonationPanel;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HomePanel.activeSelf)
            {
                Application.Quit();
            }

            else if (DonationPanel.activeSelf)
            {
                DonationPanel.SetActive(false);
                HomePanel.SetActive(true);
            }
        }
    }

    public void GoNextScene()
    {
        SceneManager.LoadScene("Inception");
    }

    public void ShowLeaderBoard()
    {
        SocialAPIController.Instance.ShowLeaderboard();
    }

}
