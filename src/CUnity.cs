/*
 * Runs the boot step: on Start it calls CMopubAds.Initialize and then loads the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CUnity : MonoBehaviour
{
    private void Start()
    {
        CMopubAds.Initialize();

        SceneManager.LoadScene("Title");
    }
}
