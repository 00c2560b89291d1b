/*
 * Development helper that checks the number keys 1, 2 and 3 every frame through Unity's Input
 * class, and loads one of three sample scenes by name.
 */
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SampleSceneChangeController : SingletonMonoBehaviour<SampleSceneChangeController>
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SceneManager.LoadScene("SampleEmptyScene");
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SceneManager.LoadScene("SampleSoundtrackScene");
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SceneManager.LoadScene("SampleSoundtrackExportScene");
        }
    }
}
