/*
 * Creates the stage 3 level buttons and page navigation. On Start the music is set and AddLevels
 * clones Button for every entry in levels and levels02, parenting the clones under ButtonParent
 * and ButtonParent02 respectively. Each clone's interactable state and number label follow the
 * PlayerPrefs value under "Level3_" + level + "Unlocked", or the entry's Unlocked flag when that
 * value is not 1. Its click handler loads "Level3_" plus the level number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage03Manager : MonoBehaviour {


    public Transform ButtonParent;
    public Transform ButtonParent02;

    public Button back;
    public Button next;
    public Animator PanelUp;
    /// <summary>
    /// Must hold ButtonLevel and Button components, since both are fetched on every clone.
    /// </summary>
    public GameObject Button;

    [SerializeField] public List<LevelButton> levels;
    [SerializeField] public List<LevelButton> levels02;

    [System.Serializable]
    public class LevelButton {
        public bool Unlocked;
        public int Level;
    }

    void Start() {
        AudioManager.instance.SetMusic(0);
        AddLevels();
    }

    void Update() {
    }


    public void HomeButtonClick() {
        AudioManager.instance.SetSfxClip(0);
        SceneManager.LoadScene("StageMenu");
    }

    /// <summary>
    /// Runs from Start; every call adds new clones without clearing old ones.
    /// </summary>
    public void AddLevels() {
        foreach (var levelButton in levels) {
            var btn = GameObject.Instantiate(Button);
            var btnLogics = btn.GetComponent<ButtonLevel>();
            // A saved unlock wins: a stored 1 makes level 4 ("Level3_4Unlocked") clickable even if
            // the inspector entry is locked. The text is set in both branches, even when it is
            // hidden.
            if (PlayerPrefs.GetInt("Level3_" + levelButton.Level + "Unlocked") == 1) {
                btnLogics.GetComponent<Button>().interactable = true;
                btnLogics.LevelText.gameObject.SetActive(true);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            } else {
                btnLogics.GetComponent<Button>().interactable = levelButton.Unlocked;
                btnLogics.LevelText.gameObject.SetActive(levelButton.Unlocked);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            // Only turns the star on; it is never hidden here.
            if (PlayerPrefs.GetInt("Level3_" + levelButton.Level + "Star") == 1) {
                btnLogics.Star.gameObject.SetActive(true);
            }

            //Level btn actions
            btnLogics.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(levelButton.Level));
            btn.transform.SetParent(ButtonParent, false);
        }



        // Second list, parented under ButtonParent02 instead.
        foreach (var levelButton in levels02) {
            var btn = GameObject.Instantiate(Button);
            var btnLogics = btn.GetComponent<ButtonLevel>();
            if (PlayerPrefs.GetInt("Level3_" + levelButton.Level + "Unlocked") == 1) {
                btnLogics.GetComponent<Button>().interactable = true;
                btnLogics.LevelText.gameObject.SetActive(true);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            } else {
                btnLogics.GetComponent<Button>().interactable = levelButton.Unlocked;
                btnLogics.LevelText.gameObject.SetActive(levelButton.Unlocked);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            if (PlayerPrefs.GetInt("Level3_" + levelButton.Level + "Star") == 1) {
                btnLogics.Star.gameObject.SetActive(true);
            }

            //Level btn actions
            btnLogics.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(levelButton.Level));
            btn.transform.SetParent(ButtonParent02, false);
        }
    }

    public void LevelButtonClick(int LevelIndex) {
        AudioManager.instance.SetSfxClip(0);
        // Index 4 loads "Level3_4".
        SceneManager.LoadScene("Level3_" + LevelIndex);
    }

    /// <summary>
    /// Opposite of MoreLevelsBackClick; together they keep exactly one of next and back active.
    /// </summary>
    public void MoreLevelsClick() {
        AudioManager.instance.SetSfxClip(0);
        PanelUp.Play("PanelUpLeft");
        next.gameObject.SetActive(false);
        back.gameObject.SetActive(true);
    }
    public void MoreLevelsBackClick() {
        AudioManager.instance.SetSfxClip(0);
        PanelUp.Play("PanelUpRigth");
        next.gameObject.SetActive(true);
        back.gameObject.SetActive(false);
    }
}
