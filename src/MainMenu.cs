using UnityEngine;

/// <summary>
/// The Menu scene's script; each scene records here which of them is loaded.
/// </summary>
public class MainMenu : MonoBehaviour {

    public static string currentSceneLoaded;
}
