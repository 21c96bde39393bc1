/*
 * Contract for one rating row: it exposes the position, icon, name and points widgets and lets
 * callers restyle the highlight, text, frame and visibility.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Content.Scripts.Core.UI
{
    public interface IRatingElement
    {
        Text PositionHolder { get; }
        Image IconHolder { get; }
        Text NameHolder { get; }
        Text PointsHolder { get; }
        void SetHighlightedBackgroundState(bool state);
        void SetTextColor(Color color);
        void SetPositionFrame(Color color);
        void SetActiveState(bool state);
    }
}
