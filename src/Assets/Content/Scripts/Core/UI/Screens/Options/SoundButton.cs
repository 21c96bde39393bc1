using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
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
}
