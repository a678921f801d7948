/*
 * Shows one player's row on the results screen: name, name colour and score, plus an animated
 * crown for the player who receives it. A status icon marks a player who asked to restart or who
 * left. Init resets the row so it can be reused for another result.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultPlayerItem : NetPlayerItem
{
    [SerializeField]
    private Text _score;
    [SerializeField]
    private Image _crown;
    [SerializeField]
    private Image _status;

    [Header("Status Sprites")]
    [SerializeField]
    private Sprite _restart;
    [SerializeField]
    private Sprite _left;

    protected override void Awake()
    {
        base.Awake();
        _crown.gameObject.SetActive(false);
        _status.gameObject.SetActive(false);
    }

    public bool IsRestart { get; private set; }
    public bool IsLeft { get; private set; }

    public void Init(NetPlayer player, bool hasCrown)
    {
        // The status flags and both icons are cleared on each Init, so a reused row carries
        // nothing over from the previous round.
        IsRestart = false;
        IsLeft = false;
        Init(player.Name, player.Avatar);
        _name.color = player.NameColor;
        _score.text = player.Score.ToString();
        _crown.gameObject.SetActive(false);
        _status.gameObject.SetActive(false);
        
        if (!hasCrown)
        {
            return;
        }

        _crown.gameObject.SetActive(true);
        _crown.transform.localScale = Vector3.zero;
        // After a 1-second delay, the crown grows from zero, fades in and spins down from 2000
        // degrees about the Y axis to its resting rotation.
        _crown.transform.DOScale(1f, 2f).SetEase(Ease.OutBack).SetDelay(1f);
        _crown.SetColorA(0f);
        _crown.DOFade(1f, 1f).SetEase(Ease.Linear).SetDelay(1f);
        _crown.transform.DORotate(Vector3.up * 2000, 2f, RotateMode.FastBeyond360).From().SetEase(Ease.OutBack).SetDelay(1f);
    }

    public void SetRestart()
    {
        // Repeat calls do nothing. Restart and left share the one status image, so whichever of
        // the two is set later replaces the icon.
        if (IsRestart)
        {
            return;
        }

        SetStatus(_restart);
        IsRestart = true;
    }

    public void SetLeft()
    {
        if (IsLeft)
        {
            return;
        }
        
        SetStatus(_left);
        IsLeft = true;
    }

    public void UpdateLevel(int level)
    {
        _avatar.UpdateLevel(level);
    }

    private void SetStatus(Sprite sprite)
    {
        _status.gameObject.SetActive(true);
        _status.sprite = sprite;
        // The icon pops in from zero scale over a quarter second.
        _status.transform.localScale = Vector3.zero;
        _status.transform.DOScale(1f, 0.25f).SetEase(Ease.Linear);
    }
}
