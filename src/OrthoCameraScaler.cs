/*
 * Adjusts the orthographic size once in Awake when the screen aspect differs from the reference by
 * more than 0.01; each match value blends from full correction (0) to none (1). Example: 1920x1080
 * (1.778) on 4:3 (1.333) gives factor 1.333 at match 0, keeping the reference width visible.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class OrthoCameraScaler : MonoBehaviour
{
	[SerializeField]
	private int _standartWidth = 1920;

	[SerializeField]
	private int _standartHeight = 1080;

	[SerializeField]
	[Range(0f, 1f)]
	private float _lessStandartMatch = 0f;

	[SerializeField]
	[Range(0f, 1f)]
	private float _overStandartMatch = 1f;

	private void Awake()
	{
		Camera cam = GetComponent<Camera>();
		float standartAspect = (float)_standartWidth/_standartHeight;
		if (standartAspect - cam.aspect > 0.01f)
		{
			cam.orthographicSize *= Mathf.Lerp(standartAspect/cam.aspect, 1f, _lessStandartMatch);
		}
		else if (standartAspect - cam.aspect < -0.01f)
		{
			cam.orthographicSize *= Mathf.Lerp(standartAspect/cam.aspect, 1f, _overStandartMatch);
		}
	}
}
