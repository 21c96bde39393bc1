/*
 * Holds inspector-assigned references to one tournament entry's UI widgets, since Serializable
 * lets Unity store it as a field of another component, and exposes setters that write texts, swap
 * the icon sprite and show or hide the locked, play and unlock visuals.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TournamentView
{
    [SerializeField] private Text _title;
    [SerializeField] private Image _resultIcon;
    [SerializeField] private Text _priceToUnlock;
    [SerializeField] private Text _reward;
    [SerializeField] private GameObject _lockedPanel;
    [SerializeField] private Button _playButton;
    [SerializeField] private Button _unlockButton;

    public void SetTitle(string title)
    {
        _title.text = title;
    }

    public void SetResultIcon(Sprite sprite)
    {
        _resultIcon.sprite = sprite;
    }

    public void SetPrice(int price)
    {
        _priceToUnlock.text = price.ToString();
    }

    public void SetReward(int reward)
    {
        _reward.text = reward.ToString();
    }

    public void SetLockedPanelActive(bool state)
    {
        // The icon and the locked panel are shown as opposites: passing true hides the icon and
        // shows the panel, while false does the reverse.
        _resultIcon.gameObject.SetActive(!state);
        _lockedPanel.SetActive(state);
    }

    public void SetPlayButtonState(bool state)
    {
        _playButton.gameObject.SetActive(state);
    }

    public void SetUnlockButtonState(bool state)
    {
        _unlockButton.gameObject.SetActive(state);
    }
}
