using UnityEngine;

/// <summary>
/// A level tile on the selection screen; LevelSelection.CheckLocks enables it and its collider once
/// the level is unlocked.
/// </summary>
public class LoadCurrentLevel : MonoBehaviour {

    public int currentLevel;

    void OnMouseDown() {
        LevelSelection.selectedLevel = currentLevel;
        Application.LoadLevel("CoasterSelection");
    }
}
