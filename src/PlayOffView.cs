/*
 * Holds the inspector references of the play-off bracket view. PlayOffView owns the stage title
 * text and a PlayOffStageViewList, which holds an array of PlayOffStageView, each with its own
 * array of MatchView objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play-off bracket: the stage title and the match views of each stage.
/// </summary>
[Serializable]
public class PlayOffView
{
    [SerializeField] private Text _currentStageInfo;
    [SerializeField] private PlayOffStageViewList _playOffStageViewList;

    public PlayOffStageViewList PlayOffStageViewList => _playOffStageViewList;

    public void SetCurrentStageInfo(string stageInfo) => _currentStageInfo.text = stageInfo;
}

[Serializable]
public class PlayOffStageViewList
{
    [SerializeField] private PlayOffStageView[] _playOffStageViews;

    public PlayOffStageView[] PlayOffStageViews => _playOffStageViews;
}

[Serializable]
public class PlayOffStageView
{
    [SerializeField] private MatchView[] _playOffStageMatchViews;

    public MatchView[] PlayOffStageMatchViews => _playOffStageMatchViews;
}
