using UnityEngine;

/// <summary>
/// The Loading scene hands on to the scene named in nextlevel.
/// </summary>
public class Loading : MonoBehaviour {

    public static string nextlevel;

    void Start() {
        Application.LoadLevel(nextlevel);
    }
}
