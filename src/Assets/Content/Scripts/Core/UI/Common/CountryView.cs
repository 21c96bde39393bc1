/*
 * Exposes a country entry's flag image, name text and select button read-only, so other code fills
 * and wires them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public class CountryView : MonoBehaviour
    {
        [SerializeField] private Image _flagHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Button _selectButton;

        public Image FlagHolder => _flagHolder;
        public Text NameHolder => _nameHolder;
        public Button SelectButton => _selectButton;
    }
}
