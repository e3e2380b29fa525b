using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen image that fades in over the 0.3 s its callers wait before the scene changes.
/// </summary>
public class BgFade : MonoBehaviour {

    public void FadeOut() {
        GetComponent<Image>().CrossFadeAlpha(1f, .3f, true);
    }
}
