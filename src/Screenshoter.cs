/*
 * Saves a PNG screenshot when the chosen key is pressed, into a folder under the parent of
 * Application.dataPath, creating that folder first if it is missing.
 */
using System;
using System.IO;
using UnityEngine;

public class Screenshoter : MonoBehaviour
{
	[SerializeField]
	private bool _dontDestroyOnLoad;

	[SerializeField]
	private string _path = "Screenshots";

	[SerializeField]
	private int _superSize = 1;

	[SerializeField]
	private KeyCode _key = KeyCode.Print;

	private void Awake()
	{
		if (_dontDestroyOnLoad)
			DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(_key))
		{
			if (!Directory.Exists(Application.dataPath + "/../" + _path))
			{
				Directory.CreateDirectory(Application.dataPath + "/../" + _path);
			}
			// File names use a 12-hour clock plus milliseconds to keep rapid captures apart;
			// _superSize scales the capture resolution.
			ScreenCapture.CaptureScreenshot(Application.dataPath + "/../" + _path + "/" +
			                                DateTime.Now.ToString("yyyy_MM_dd hh-mm-ss") + "." + 
			                                DateTime.Now.Millisecond + ".png", _superSize);
		}
	}
}
