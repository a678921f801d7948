/*
 * Persistent singleton that hides scene changes behind a full-screen fade: the image fades in
 * while audio fades out, the scene loads, then both fade back. Its GameObject is active only while
 * a transition runs, which is what IsLoading reports. Without an instance LoadScene falls back to
 * an immediate load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
	private static SceneLoader _instance;
	[SerializeField]
	private Image _back;
	[SerializeField]
	private float _time = 0.5f;

	private void Awake()
	{
		// A second copy destroys itself, so the first instance survives across scene loads.
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		gameObject.SetActive(false);
	}
	public static bool IsLoading { get { return _instance != null && _instance.gameObject.activeSelf; } }
	public static float Time { get { return _instance != null ? _instance._time : 0; } }
	public static void LoadScene(string sceneName)
	{
		if (_instance != null)
		{
			_instance.Load(sceneName);
		}
		else
		{
			SceneManager.LoadScene(sceneName);
		}
	}
	private void Load(string sceneName, UnityAction onLoadedAction = null)
	{
		// Requests made while a transition is running are ignored.
		if (gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(true);
		// Audio fades over 1.5 times the image fade, so it is still fading when the scene
		// switches.
		AudioManager.FadeOut(_time * 1.5f);
		_back.color = new Color(_back.color.r, _back.color.g, _back.color.b, 0);
		_back.DOFade(1, _time).OnComplete(() =>
			{
				// The load runs only once the image is fully opaque; onLoadedAction runs after the
				// fade back, and LoadScene never passes one.
				SceneManager.LoadScene(sceneName);
				AudioManager.FadeIn(_time * 1.5f);
				_back.DOFade(0, _time).OnComplete(() =>
					{
						gameObject.SetActive(false);
						if (onLoadedAction != null)
							onLoadedAction();
					});
			});
	}
}
