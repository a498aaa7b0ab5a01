/*
 * Drives the stage picker. StageOn, from 1 to 4, records which stage panel is current. The Next
 * and Previus buttons step it while playing exit and entry animations on the two affected panels,
 * and StageClick loads the scene for the current stage. Start enables the buttons for stages 2 to
 * 4 when the first level of that stage has a stored unlock value of 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageMenuManager : MonoBehaviour {

    public Animator Stage01Anim;
    public Animator Stage02Anim;
    public Animator Stage03Anim;
    public Animator Stage04Anim;
    public Button Stage01Button;
    public Button Stage02Button;
    public Button Stage03Button;
    public Button Stage04Button;
    public Button NextButton;
    public Button PreviusButton;

    /// <summary>
    /// Only values 1 to 4 have any effect; StageClick and both navigation handlers ignore anything
    /// else.
    /// </summary>
    public int StageOn = 1;

    void Start() {

        AudioManager.instance.SetMusic(0);

        // Only ever enables, so a missing key leaves the button with its inspector setting; Stage
        // 1's button is never changed.
        if (PlayerPrefs.GetInt("Level2_1Unlocked") == 1) {
            Stage02Button.interactable = true;
        }
        if (PlayerPrefs.GetInt("Level3_1Unlocked") == 1) {
            Stage03Button.interactable = true;
        }
        if (PlayerPrefs.GetInt("Level4_1Unlocked") == 1) {
            Stage04Button.interactable = true;
        }
    }

    void Update() {

    }

    public void HomeButtonClick() {
        AudioManager.instance.SetSfxClip(0);
        SceneManager.LoadScene("MainMenu");
    }

    public void StageClick() {
        // For example, StageOn 3 loads "Stage03".
        switch (StageOn) {
            case 1:
                AudioManager.instance.SetSfxClip(0);
                SceneManager.LoadScene("Stage01");
                break;
            case 2:
                AudioManager.instance.SetSfxClip(0);
                SceneManager.LoadScene("Stage02");
                break;
            case 3:
                AudioManager.instance.SetSfxClip(0);
                SceneManager.LoadScene("Stage03");
                break;
            case 4:
                AudioManager.instance.SetSfxClip(0);
                SceneManager.LoadScene("Stage04");
                break;
        }
    }


    public void NextButtonClick() {
        AudioManager.instance.SetSfxClip(0);
        // Forward moves play ExitLeft on the current panel and EntryRight on the next; at 4 no
        // case matches, so Next does nothing.
        switch (StageOn) {
            case 1:
                // Stage buttons are activated when reached and never deactivated on the way back.
                Stage02Button.gameObject.SetActive(true);
                PreviusButton.gameObject.SetActive(true);
                Stage01Anim.Play("ExitLeft");
                Stage02Anim.Play("EntryRight");
                StageOn = 2;
                break;
            case 2:
                Stage03Button.gameObject.SetActive(true);
                Stage02Anim.Play("ExitLeft");
                Stage03Anim.Play("EntryRight");
                StageOn = 3;
                break;
            case 3:
                Stage04Button.gameObject.SetActive(true);
                NextButton.gameObject.SetActive(false);
                Stage03Anim.Play("ExitLeft");
                Stage04Anim.Play("EntryRight");
                StageOn = 4;
                break;
        }
    }

    public void PreviusButtonClick() {
        AudioManager.instance.SetSfxClip(0);
        // Mirror of NextButtonClick: ExitRight then EntryLeft. Next reappears when leaving 4 and
        // Previus hides on reaching 1; at 1 nothing happens.
        switch (StageOn) {
            case 4:
                NextButton.gameObject.SetActive(true);
                Stage04Anim.Play("ExitRight");
                Stage03Anim.Play("EntryLeft");
                StageOn = 3;
                break;
            case 3:
                Stage03Anim.Play("ExitRight");
                Stage02Anim.Play("EntryLeft");
                StageOn = 2;
                break;
            case 2:
                PreviusButton.gameObject.SetActive(false);
                Stage02Anim.Play("ExitRight");
                Stage01Anim.Play("EntryLeft");
                StageOn = 1;
                break;
        }
    }
}
