/*
 * Saves the scene name to PlayerPrefs, then opens the in-game loading scene.
 */
using UnityEngine;

public class MASHApplication
{

    public static void LoadLevel(string name)
    {

        PlayerPrefs.SetString("MASHSceneToLoadName", name);

        Application.LoadLevel("MASHInGameLoading");

    }

}
