/*
 * Turns an AvatarInfo's numbers into sprites and colours on UI images, plus a level text. Init
 * loads each part's sprites from Resources by gender and sorts them the way AvatarScreen does, so
 * a value points at the same sprite there and here. The head, hair and male prop values each pack
 * a sprite and a colour together. UpdateLevel can refresh the level on its own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws an avatar from its part values, decoded the way AvatarScreen encodes them, and its level.
/// </summary>
public class AvatarItem : MonoBehaviour
{
    [SerializeField] private Image _back;
    [SerializeField] private Image _head;
    [SerializeField] private Image _hairBack;
    [SerializeField] private Image _hair;
    [SerializeField] private Image _glasses;
    [SerializeField] private Image _prop;
    [SerializeField] private Image _wear;
    [SerializeField] private Text _level;

    private static readonly AvatarScreen.SpriteComparer _comparer = new AvatarScreen.SpriteComparer();

    public void Init(AvatarInfo avatar)
    {
        string gender = avatar.IsMale ? "Male" : "Female";

        // BackColor is 1-based, as are Glasses, Wear and the female Prop below.
        _back.color = App.AvatarBackColors[avatar.BackColor - 1];

        // Head: value - 1 = colour * heads + sprite.
        Sprite[] heads = LoadSprites("Avatars/" + gender + "/Heads");
        // With 4 head sprites, value 8 gives 8 % 4 = 0, read as 4, so sprite 3 with colour (8 - 1)
        // / 4 = 1; value 6 gives sprite 1 with colour 1.
        int head = avatar.Head % heads.Length;
        if (head == 0)
        {
            head = heads.Length;
        }
        _head.sprite = heads[head - 1];
        _head.color = App.AvatarHeadColors[(avatar.Head - 1) / heads.Length];

        int sprite;
        int color;
        DecodeColored(avatar.Hair, out sprite, out color);
        _hair.sprite = LoadSprites("Avatars/" + gender + "/Hairs")[sprite];
        _hair.color = App.AvatarHairColors[color];
        // The back layer has the same name as the hair sprite. Resources.Load gives null when
        // HairsBack has no such sprite, which makes the SetActive argument false.
        _hairBack.sprite = Resources.Load<Sprite>("Avatars/" + gender + "/HairsBack/" + _hair.sprite.name);
        _hairBack.color = App.AvatarHairColors[color];
        _hairBack.SetActive(_hairBack.sprite);

        _glasses.sprite = LoadSprites("Avatars/Glasses")[avatar.Glasses - 1];

        // Male props are coloured like hair; female props are plain 1-based indexes.
        Sprite[] props = LoadSprites("Avatars/" + gender + "/Props");
        if (avatar.IsMale)
        {
            DecodeColored(avatar.Prop, out sprite, out color);
            _prop.sprite = props[sprite];
            _prop.color = App.AvatarHairColors[color];
        }
        else
        {
            _prop.sprite = props[avatar.Prop - 1];
            _prop.color = Color.white;
        }

        _wear.sprite = LoadSprites("Avatars/" + gender + "/Wears")[avatar.Wear - 1];

        UpdateLevel(avatar.Level);
    }

    public void UpdateLevel(int level)
    {
        _level.text = level.ToString();
        _level.color = App.GetLevelColor(level);
    }

    /// <summary>
    /// Value 1 is sprite 0 with colour 0; from 2 on, value - 2 = (sprite - 1) * colours + colour.
    /// </summary>
    private static void DecodeColored(int value, out int sprite, out int color)
    {
        // With 5 colours, value 8 gives sprite 6 / 5 + 1 = 2 and colour 1; value 1 gives -1 % 5 =
        // -1, which the check below turns into sprite 0.
        sprite = (value - 2) / App.AvatarHairColors.Length + 1;
        color = (value - 2) % App.AvatarHairColors.Length;
        if (color < 0)
        {
            sprite = 0;
            color = 0;
        }
    }

    /// <summary>
    /// The folder's sprites in AvatarScreen's order ("9" before "10").
    /// </summary>
    private static Sprite[] LoadSprites(string folder)
    {
        // The decoded values index into this array, so a different order would change which sprite
        // every saved value shows.
        return Resources.LoadAll<Sprite>(folder).OrderBy(s => s.name, _comparer).ToArray();
    }
}
