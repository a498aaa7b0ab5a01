/*
 * Hides TutorialPanel when the close button handler runs.
 */
using UnityEngine;

public class TutorialManage : MonoBehaviour
{

    public GameObject TutorialPanel;


    public void CloseButtonClick()
    {
        TutorialPanel.SetActive(false);
    }
}
