/*
 * Initializes App, waits _duration seconds, then loads the Menu scene.
 */
using System.Collections;
using UnityEngine;

public class First : MonoBehaviour
{
    [SerializeField]
    float _duration = 3;

    IEnumerator Start()
    {
        App.Init();
        yield return new WaitForSeconds(_duration);
        SceneLoader.LoadScene("Menu");
    }
}
