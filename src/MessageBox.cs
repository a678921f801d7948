/*
 * Runs one persistent modal message box driven by MessageBoxConfig objects. Show fills the texts,
 * image and button labels, attaches click listeners and plays the fade-in tweens; a Show call
 * while the root is active, including during a fade-out, is queued instead. A button click runs
 * DoHide first, then the matching action and OnHideAction. When the panel fade-out finishes,
 * DoHide deactivates the root and shows the oldest queued config.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
	private static MessageBox _instance;

	[SerializeField]
	private GameObject _root;

	[SerializeField]
	private float _showTime = 0.35f;

	[SerializeField]
	private float _hideTime = 0.35f;

	[SerializeField]
	private Image _backImage;

	[SerializeField]
	private CanvasGroup _panel;

	[SerializeField]
	private Text _headerText;

	[SerializeField]
	private Text _contentText;

	[SerializeField]
	private Image _image;

	[SerializeField]
	private Button _okButton;

	[SerializeField]
	private Button _cancelButton;

	[SerializeField]
	private Button _additionalButton;

	private float _backAlpha;

	private bool _isHiding;

	private static readonly List<MessageBoxConfig> _queuedConfigs = new List<MessageBoxConfig>();

	private void Awake()
	{
		// Only the first instance survives; any later copy destroys its own GameObject, and the
		// survivor persists across scene loads.
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);

		_root.SetActive(false);
		// The authored alpha of the backdrop is saved because the show tween zeroes it and then
		// fades back to this value.
		_backAlpha = _backImage.color.a;

		// Default labels come from the button texts in the scene unless code set them before this
		// Awake ran.
		if (string.IsNullOrEmpty(OkDefaultText))
		{
			OkDefaultText = _okButton.GetComponentInChildren<Text>().text;
		}

		if (string.IsNullOrEmpty(CancelDefaultText))
		{
			CancelDefaultText = _cancelButton.GetComponentInChildren<Text>().text;
		}
	}

	public static float ShowTime
	{
		// Without an instance the durations read as 0 and writes are dropped.
		get { return _instance != null ? _instance._showTime : 0; }
		set
		{
			if (_instance != null)
				_instance._showTime = value;
		}
	}

	public static float HideTime
	{
		get { return _instance != null ? _instance._hideTime : 0; }
		set
		{
			if (_instance != null)
				_instance._hideTime = value;
		}
	}

	public static bool IsVisible => _instance != null && _instance._root.activeSelf;

	public static string OkDefaultText { get; set; }
	public static string CancelDefaultText { get; set; }

	#region Tweens

	/// <summary>
	/// Every default tween uses SetUpdate(true), so fades still play when Time.timeScale is 0.
	/// </summary>
	private static Func<Image, Tweener> _showBackTween = image =>
	{
		image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
		return image.DOFade(_instance._backAlpha, ShowTime)
			.SetEase(Ease.Linear)
			.SetUpdate(true);
	};

	private static Func<CanvasGroup, Tweener> _showPanelTween = group =>
	{
		group.alpha = 0;
		return group.DOFade(1, ShowTime)
			.ChangeStartValue(0)
			.SetEase(Ease.Linear)
			.SetUpdate(true);
	};

	private static Func<Image, Tweener> _hideBackTween = image =>
	{
		return image.DOFade(0, HideTime)
			.SetEase(Ease.Linear)
			.SetUpdate(true);
	};

	private static Func<CanvasGroup, Tweener> _hidePanelTween = group =>
	{
		return group.DOFade(0, HideTime)
			.SetEase(Ease.Linear)
			.SetUpdate(true);
	};

	/// <summary>
	/// Replacements must return a Tweener; DoHide chains OnComplete onto the panel hide tween to
	/// finish hiding, so that tween must complete.
	/// </summary>
	public static Func<Image, Tweener> ShowBackTween
	{
		get { return _showBackTween; }
		set { _showBackTween = value; }
	}

	public static Func<CanvasGroup, Tweener> ShowPanelTween
	{
		get { return _showPanelTween; }
		set { _showPanelTween = value; }
	}

	public static Func<Image, Tweener> HideBackTween
	{
		get { return _hideBackTween; }
		set { _hideBackTween = value; }
	}

	public static Func<CanvasGroup, Tweener> HidePanelTween
	{
		get { return _hidePanelTween; }
		set { _hidePanelTween = value; }
	}

	#endregion Tweens

	#region Methods

	public static void Show(MessageBoxConfig config)
	{
		if (_instance == null)
		{
			Debug.LogWarning(nameof(MessageBox) + " is not existing!");
			return;
		}

		// The root stays active until the hide tween completes, so configs shown while visible or
		// fading out wait in FIFO order; a null config is queued as is and replaced when
		// displayed.
		if (_instance._root.activeSelf)
		{
			_queuedConfigs.Add(config);
			return;
		}

		config = config ?? new MessageBoxConfig();

		_instance._root.SetActive(true);

		_instance._headerText.text = config.Header;
		_instance._contentText.text = config.Text;

		if (_instance._image != null)
		{
			_instance._image.gameObject.SetActive(config.Image != null);
			_instance._image.sprite = config.Image;
		}

		_instance._cancelButton.gameObject.SetActive(config.HasCancel);
		_instance._additionalButton.gameObject.SetActive(config.HasAdditional);

		_instance._okButton.GetComponentInChildren<Text>().text = (string.IsNullOrEmpty(config.OkName) ? OkDefaultText : config.OkName);
		// The true argument finds the label even when the cancel button was just deactivated.
		_instance._cancelButton.GetComponentInChildren<Text>(true).text = (string.IsNullOrEmpty(config.CancelName) ? CancelDefaultText : config.CancelName);
		// Without a name the additional button keeps whatever label it last had.
		if (!string.IsNullOrEmpty(config.AdditionalName))
		{
			_instance._additionalButton.GetComponentInChildren<Text>().text = config.AdditionalName;
		}

		// Listeners are added on every Show and removed in DoHide; DoHide runs before the
		// callbacks, so a Show from inside a callback is queued behind the fading box.
		_instance._okButton.onClick.AddListener(() =>
		{
			DoHide();
			if (config.OnOkAction != null)
				config.OnOkAction();
			if (config.OnHideAction != null)
				config.OnHideAction();
		});

		_instance._cancelButton.onClick.AddListener(() =>
		{
			DoHide();
			if (config.OnCancelAction != null)
				config.OnCancelAction();
			if (config.OnHideAction != null)
				config.OnHideAction();
		});

		_instance._additionalButton.onClick.AddListener(() =>
		{
			DoHide();
			if (config.OnAdditionalAction != null)
				config.OnAdditionalAction();
			if (config.OnHideAction != null)
				config.OnHideAction();
		});

		_showBackTween(_instance._backImage);
		_showPanelTween(_instance._panel);
	}

	public static void Show(string header,
	                        string text,
	                        bool hasCancel = false,
	                        Action onOkAction = null)
	{
		// SetOk(Action) leaves OkName null, so the OK label falls back to OkDefaultText; the
		// cancel button likewise uses CancelDefaultText.
		var config = new MessageBoxConfig();
		config.SetHeader(header);
		config.SetText(text);
		if (hasCancel)
			config.SetCancel();
		config.SetOk(onOkAction);
		Show(config);
	}

	public static void Show(string text, bool hasCancel = false, Action onOkAction = null)
	{
		Show(string.Empty, text, hasCancel, onOkAction);
	}

	/// <summary>
	/// Clearing the queue first means the fade-out ends with the box closed instead of showing a
	/// pending message.
	/// </summary>
	public static void Hide()
	{
		_queuedConfigs.Clear();
		DoHide();
	}

	private static void DoHide()
	{
		// The _isHiding flag stops a second click or Hide during the fade from restarting it.
		if (_instance == null ||
		    !_instance._root.activeSelf ||
		    _instance._isHiding)
		{
			return;
		}

		_instance._isHiding = true;
		_instance._okButton.onClick.RemoveAllListeners();
		_instance._cancelButton.onClick.RemoveAllListeners();
		_instance._additionalButton.onClick.RemoveAllListeners();
		_hideBackTween(_instance._backImage);
		_hidePanelTween(_instance._panel).OnComplete(() =>
		{
			_instance._root.SetActive(false);
			_instance._isHiding = false;
			if (_queuedConfigs.Count == 0)
				return;
			// Show runs while the config is still at index 0, then it is removed; the root is
			// inactive here, so Show displays it instead of queueing.
			Show(_queuedConfigs[0]);
			_queuedConfigs.RemoveAt(0);
		});
	}

	#endregion Methods
}

/// <summary>
/// Settings holder filled through chained setters, each returning the same instance; HasCancel and
/// HasAdditional become true only through their setters and never return to false.
/// </summary>
public class MessageBoxConfig
{
	public string Header { get; private set; }
	public string Text { get; private set; }
	public Sprite Image { get; private set; }
	public string OkName { get; private set; }
	public bool HasCancel { get; private set; }
	public string CancelName { get; private set; }
	public Action OnOkAction { get; private set; }
	public Action OnCancelAction { get; private set; }
	public Action OnHideAction { get; private set; }
	public bool HasAdditional { get; private set; }
	public string AdditionalName { get; private set; }
	public Action OnAdditionalAction { get; private set; }

	public MessageBoxConfig SetHeader(string header)
	{
		Header = header;
		return this;
	}

	public MessageBoxConfig SetText(string text)
	{
		Text = text;
		return this;
	}

	public MessageBoxConfig SetImage(Sprite image)
	{
		Image = image;
		return this;
	}

	public MessageBoxConfig SetOk(string name, Action action = null)
	{
		OkName = name;
		OnOkAction = action;
		return this;
	}

	public MessageBoxConfig SetOk(Action action)
	{
		OnOkAction = action;
		return this;
	}

	public MessageBoxConfig SetCancel(string name, Action action = null)
	{
		HasCancel = true;
		CancelName = name;
		OnCancelAction = action;
		return this;
	}

	public MessageBoxConfig SetCancel(Action action = null)
	{
		HasCancel = true;
		OnCancelAction = action;
		return this;
	}

	public MessageBoxConfig SetAdditional(string name, Action action = null)
	{
		HasAdditional = true;
		AdditionalName = name;
		OnAdditionalAction = action;
		return this;
	}

	public MessageBoxConfig SetOnHide(Action action)
	{
		OnHideAction = action;
		return this;
	}
}
