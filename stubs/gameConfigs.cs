// Stand-in for the game's ads helper. No ad network is here: each call prints what it would show.
using UnityEngine;

public class gameConfigs : Object {
    public static gameConfigs mee = new gameConfigs();
    public static string INGAME_page = "in-game", LEVELFAIL_page = "level-fail";

    public void runActions(string page, int action) => Debug.Log("ad action " + action + " on the " + page + " page");

    public void jarToast(string text) => Debug.Log("toast: " + text);
}
