using System.Linq;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Choice among the owned skills, and the shop of the skills not owned yet.
/// </summary>
public class SkillsSelectScreen : BaseSelectScreen
{
    [SerializeField] private ListField _offerField;
    [SerializeField] private SkillImage _offerImage;
    [SerializeField] private Text _offerText;
    [SerializeField] private Button _buyButton;

    private Skill[] _offers = new Skill[0];

    protected override void Awake()
    {
        base.Awake();
        _offerField.ValueChanged += ShowOffer;
        _buyButton.onClick.AddListener(Buy);
    }

    public override float Show(object data)
    {
        // _items must be set before base.Show, which creates icons for the entries not built yet.
        PlayerData playerData = PlayerData.Load();
        _items = playerData.GetSkills();
        _iconsCount.text = $"{_items.Length}/{App.Skills.Count}";

        var animTime = base.Show(data);

        // After base.Show, whose activation runs Awake and so hooks the offer field.
        _offers = App.Skills.Where(s => !playerData.HasSkill(s.Id)).ToArray();
        bool hasOffers = _offers.Length > 0;
        _offerField.SetActive(hasOffers);
        _offerImage.SetActive(hasOffers);
        _offerText.SetActive(hasOffers);
        _buyButton.SetActive(hasOffers);
        if (hasOffers)
        {
            _offerField.TextValues = _offers.Select((s, i) => (i + 1) + "/" + _offers.Length).ToArray();
            _offerField.MaxValue = _offers.Length;
            // Keeps the offer browsed before, or the next one after a purchase.
            _offerField.Value = _offerField.Value;
        }

        return animTime;
    }

    public override float Hide()
    {
        var selected = _baseIcons.FirstOrDefault(i => i.IsOn);
        // Saves when the choice changed or new-skill marks remain.
        if (selected != null && selected.Id != PlayerData.Cached.Skill || PlayerData.Cached.GetNewSkillsCount() > 0)
        {
            PlayerData.Save(data =>
            {
                if (selected != null)
                    data.Skill = selected.Id;
                data.ClearNewSkills();
            });
        }
        return base.Hide();
    }

    private void ShowOffer(int value)
    {
        if (value < 1 || value > _offers.Length)
        {
            return;
        }

        Skill skill = _offers[value - 1];
        _offerImage.Init(skill);
        _offerText.text = Sl.GetValue("SkillOffer").ToFormat(skill.Price, skill.MinLevel);
    }

    private void Buy()
    {
        Skill skill = _offers[_offerField.Value - 1];
        PlayerData playerData = PlayerData.Cached;
        if (playerData.Level < skill.MinLevel)
        {
            MessageBox.Show(Sl.GetValue("DNeedLevel").ToFormat(skill.MinLevel));
            return;
        }
        if (playerData.Money < skill.Price)
        {
            MessageBox.Show(Sl.GetValue("DNoMoney"));
            return;
        }

        PlayerData.Save(data =>
        {
            data.Money -= skill.Price;
            data.AddSkill(skill.Id);
        });

        // Shown again so the bought skill gets its icon and leaves the offers.
        Show(null);
    }
}
