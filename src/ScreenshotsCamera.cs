/*
 * Component, requiring a Camera, holding screenshot settings: blur flag, objects to hide, output
 * path and a 480×270 default size.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ScreenshotsCamera : MonoBehaviour
{
	[SerializeField]
	private bool _blur;
	[SerializeField]
	private GameObject[] _objectsToHide;
	[SerializeField]
	private string _screenshotPath = "Resources/";
	[SerializeField]
	private int _screenshotWidth = 480;
	[SerializeField]
	private int _screenshotHeight = 270;
}
