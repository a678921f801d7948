/*
 * Fills one skill's icon and description; the skills shop calls Init again whenever another offer
 * is browsed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill's icon and description.
/// </summary>
public class SkillImage : MonoBehaviour
{
    [SerializeField] private Image _icon;
    [SerializeField] private Text _text;

    public void Init(Skill skill)
    {
        // The sprite is loaded from Resources at the path Skills/ followed by skill.Type as text.
        _icon.sprite = Resources.Load<Sprite>("Skills/" + skill.Type);
        _text.text = skill.GetText();
    }
}
