/*
 * Keeps an on/off flag for a button that flips on each click, is saved in PlayerPrefs under a
 * configurable key and is reloaded in Start. Every change goes through ChangeButtonState, which
 * stores the flag, refreshes the view, saves it and then raises a static event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class StateButton : MonoBehaviour
{
    [SerializeField]
    Button _button;
    [SerializeField]
    string _stateKey = "BUTTON_STATE";

    bool _state;

    /// <summary>
    /// Static, so one subscriber hears changes from every StateButton instance.
    /// </summary>
    public static event Action<bool> OnButtonStateChanged;

    public string ButtonStateKey
    {
        get { return _stateKey; }
    }

    protected bool State
    {
        get { return _state; }
    }

    public void Initialize()
    {
    }

    void Awake()
    {
        AddListeners();
    }

    void Start()
    {
        LoadButtonState();
    }

    void AddListeners()
    {
        _button.onClick.AddListener(OnButtonClicked);
    }

    void LoadButtonState()
    {
        if (!PlayerPrefs.HasKey(_stateKey))
        {
            ChangeButtonState(true);
        }
        else
        {
            // Stored values are inverted: 0 reads as true, and any other value reads as false.
            ChangeButtonState((PlayerPrefs.GetInt(_stateKey) == 0));
        }
    }

    void SetButtonState(bool value)
    {
        _state = value;
    }

    void SaveButtonState()
    {
        PlayerPrefs.SetInt(_stateKey, (_state ? 0 : 1));
    }

    protected virtual void ChangeButtonView()
    {
        _button.interactable = _state;
    }

    void OnButtonClicked()
    {
        ChangeButtonState(!_state);
    }

    void ChangeButtonState(bool state)
    {
        SetButtonState(state);
        ChangeButtonView();
        SaveButtonState();

        if (OnButtonStateChanged != null)
        {
            OnButtonStateChanged(_state);
        }
    }
}
