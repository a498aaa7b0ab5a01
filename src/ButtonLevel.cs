using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-button prefab's script: the level's number and its star, each on a child object.
/// </summary>
public class ButtonLevel : MonoBehaviour
{
    public Text LevelText;
    public Image Star;
}
