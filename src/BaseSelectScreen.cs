/*
 * Shared base for the pick-one-item screens. A subclass fills _items with ids before it calls
 * Show, which creates icons to match, orders them by id and scrolls to the one that is toggled on.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class BaseSelectScreen : MyScreen
{
    [SerializeField] private ScrollRect _scroll;
    [SerializeField] protected BaseToggleIcon _baseIconElement;
    [SerializeField] protected Text _iconsCount;

    protected int[] _items = new int[0];
    protected readonly List<BaseToggleIcon> _baseIcons = new List<BaseToggleIcon>();

    protected override void Awake()
    {
        base.Awake();
        _baseIconElement.SetActive(false);
    }

    public override float Show(object data)
    {
        var animTime = base.Show(data);

        // New icons are made only for ids beyond the icons already built. Existing icons keep
        // their earlier Init, and none are removed if _items shrinks.
        for (int i = _baseIcons.Count; i < _items.Length; i++)
        {
            var icon = Instantiate(_baseIconElement, _baseIconElement.transform.parent);
            icon.SetActive(true);
            icon.Init(_items[i]);
            _baseIcons.Add(icon);
        }

        _baseIcons.Sort((i1, i2) => i1.Id.CompareTo(i2.Id));
        foreach (var icon in _baseIcons)
        {
            // Moving each icon to last sibling in sorted order makes the on-screen order follow
            // the id sort.
            icon.transform.SetAsLastSibling();
        }

        var selected = _baseIcons.FirstOrDefault(i => i.IsOn);
        if (selected == null)
            return animTime;

        VGUtilites.Delay(this, 0.0f, () =>
        {
            // Maps the icon's x to a 0–1 scroll position. For example, a content width of 1000 and
            // an icon x of 200 give (500 + 200) / 1000 = 0.7.
            var pos = (_scroll.content.sizeDelta.x * 0.5f + selected.transform.localPosition.x) / _scroll.content.sizeDelta.x;
            _scroll.horizontalNormalizedPosition = pos;
        });

        return animTime;
    }
}
