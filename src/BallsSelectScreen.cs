/*
 * Ball picker screen. Show loads the player's owned ball ids into the base icon list, shows an
 * owned/total count, then pops each icon in after a random delay. Hide saves the toggled ball,
 * clears new-ball marks and shrinks the icons.
 */
using System.Linq;

using DG.Tweening;

using UnityEngine;

public class BallsSelectScreen : BaseSelectScreen
{
    public override float Show(object data)
    {
        _items = BaseGameData<PlayerData>.Load().GetBalls();
        _iconsCount.text = $"{_items.Length}/{App.BallsCount}";
        var animTime = base.Show(data);
        foreach (var icon in _baseIcons)
        {
            // Each icon scales from zero to full size after a random delay of 0 to 0.25 s, so the
            // icons appear staggered rather than together.
            icon.transform.DOScale(1.0f, 0.25f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(VGRandom.Range(0.0f, 0.25f));
        }
        return animTime;
    }

    public override float Hide()
    {
        var selected = _baseIcons.FirstOrDefault(i => i.IsOn);
        // && binds before ||, so the save runs when the toggled ball differs from the stored one,
        // or whenever new balls are pending.
        if (selected != null && selected.Id != BaseGameData<PlayerData>.Cached.Ball || BaseGameData<PlayerData>.Cached.GetNewBallsCount() > 0)
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                if (selected != null)
                    data.Ball = selected.Id;
                data.ClearNewBalls();
            });
        }
        foreach (var icon in _baseIcons)
        {
            icon.transform.DOScale(0.0f, 0.5f).SetEase(Ease.OutCubic);
        }
        return base.Hide();
    }
}
