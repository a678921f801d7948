/*
 * Location picker screen. Show loads the owned location ids into the base icon list and shows an
 * owned/total count. Hide stores the toggled location and clears new-location marks when either
 * has changed.
 */
using System.Linq;

using UnityEngine;

public class LocationsSelectScreen : BaseSelectScreen
{
    public override float Show(object data)
    {
        _items = BaseGameData<PlayerData>.Load().GetLocations();
        _iconsCount.text = $"{_items.Length}/{App.LocationsCount}";
        return base.Show(data);
    }

    public override float Hide()
    {
        var icon = _baseIcons.FirstOrDefault(i => i.IsOn);
        // Operator precedence makes this (toggled location differs) || (new locations are
        // pending).
        if (icon != null && icon.Id != BaseGameData<PlayerData>.Cached.Location || BaseGameData<PlayerData>.Cached.GetNewLocationsCount() > 0)
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                if (icon != null)
                    data.Location = icon.Id;
                
                data.ClearNewLocations();
            });
        }
        return base.Hide();
    }
}
