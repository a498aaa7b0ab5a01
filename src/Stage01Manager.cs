/*
 * Builds the stage 1 level-select grid. Start sets the music and calls AddLevels, which clones the
 * Button prefab once for each entry of levels and levels02. Each clone is unlocked and labelled
 * from "Level1_" PlayerPrefs keys or from the entry's Unlocked flag, and is wired to load that
 * level's scene. The two lists fill two pages, and MoreLevelsClick and MoreLevelsBackClick slide
 * between them through PanelUp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage01Manager : MonoBehaviour {


    public Transform ButtonParent;
    public Transform ButtonParent02;

    public Button back;
    public Button next;
    public Animator PanelUp;
    /// <summary>
    /// Prefab cloned per level; it needs ButtonLevel and Button components, or AddLevels throws
    /// when the lookup returns null.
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
    /// Nothing removes earlier buttons, so a second call adds a duplicate set.
    /// </summary>
    public void AddLevels() {
        foreach (var levelButton in levels) {
            var btn = GameObject.Instantiate(Button);
            var btnLogics = btn.GetComponent<ButtonLevel>();
            // For level 3 the key is "Level1_3Unlocked"; a stored 1 forces the button open, and a
            // missing key reads as 0, leaving the inspector Unlocked flag to decide.
            if (PlayerPrefs.GetInt("Level1_" + levelButton.Level + "Unlocked") == 1) {
                btnLogics.GetComponent<Button>().interactable = true;
                btnLogics.LevelText.gameObject.SetActive(true);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            else {
                btnLogics.GetComponent<Button>().interactable = levelButton.Unlocked;
                btnLogics.LevelText.gameObject.SetActive(levelButton.Unlocked);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            // Star is only switched on here, never off.
            if (PlayerPrefs.GetInt("Level1_" + levelButton.Level + "Star") == 1) {
                btnLogics.Star.gameObject.SetActive(true);
            }

            //Level btn actions
            btnLogics.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(levelButton.Level));
            // The listener above captures this iteration's levelButton, so each button loads its
            // own level; false keeps the prefab's local layout when reparenting.
            btn.transform.SetParent(ButtonParent, false);
        }



        foreach (var levelButton in levels02) {
            var btn = GameObject.Instantiate(Button);
            var btnLogics = btn.GetComponent<ButtonLevel>();
            if (PlayerPrefs.GetInt("Level1_" + levelButton.Level + "Unlocked") == 1) {
                btnLogics.GetComponent<Button>().interactable = true;
                btnLogics.LevelText.gameObject.SetActive(true);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            else {
                btnLogics.GetComponent<Button>().interactable = levelButton.Unlocked;
                btnLogics.LevelText.gameObject.SetActive(levelButton.Unlocked);
                btnLogics.LevelText.text = levelButton.Level.ToString();
            }
            if (PlayerPrefs.GetInt("Level1_" + levelButton.Level + "Star") == 1) {
                btnLogics.Star.gameObject.SetActive(true);
            }

            //Level btn actions
            btnLogics.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(levelButton.Level));
            btn.transform.SetParent(ButtonParent02, false);
        }
    }

    public void LevelButtonClick(int LevelIndex) {
        AudioManager.instance.SetSfxClip(0);
        // Level 5 loads scene "Level1_5", which must be in the build settings.
        SceneManager.LoadScene("Level1_" + LevelIndex);
    }

    public void MoreLevelsClick() {
        AudioManager.instance.SetSfxClip(0);
        PanelUp.Play("PanelUpLeft");
        // Exactly one of next and back stays visible, and the back handler reverses both.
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
