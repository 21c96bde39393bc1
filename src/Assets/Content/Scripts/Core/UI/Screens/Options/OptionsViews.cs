using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    /// <summary>
    /// The user's flag, country and name.
    /// </summary>
    [Serializable]
    public class UserInfoView
    {
        [SerializeField] private Image _countryFlagHolder;
        [SerializeField] private Text _countryNameHolder;
        [SerializeField] private Text _nameHolder;

        public Image CountryFlagHolder => _countryFlagHolder;
        public Text CountryNameHolder => _countryNameHolder;
        public Text NameHolder => _nameHolder;
    }

    /// <summary>
    /// Sound on or off, kept by StateButton; the icon shows which.
    /// </summary>
    public class SoundButton : StateButton
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Sprite _soundOnSprite;
        [SerializeField] private Sprite _soundOffSprite;

        protected override void ChangeButtonView()
        {
            _icon.sprite = State ? _soundOnSprite : _soundOffSprite;
        }
    }

    /// <summary>
    /// Buys the no-ads item.
    /// </summary>
    public class NoAdButton : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private ShopItem _noAdsItem;

        public void SetListeners()
        {
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => Purchaser.Instance.Buy(_noAdsItem));
        }
    }

    /// <summary>
    /// Restores what was bought before.
    /// </summary>
    public class RestoreButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        public void SetListeners()
        {
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(Purchaser.Instance.RestorePurchases);
        }
    }
}
