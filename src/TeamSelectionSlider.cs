/*
 * Builds a horizontal strip of team cards from the first 48 database teams and snaps it to the
 * card nearest the centre once scrolling slows. Each frame, when no drag is active and the speed
 * is under the threshold, it computes the middle card index, moves the content to it, and shows
 * the select button if that card isn't the chosen one. Pressing select moves the Selected marker
 * and passes the card's team id to the team selection screen.
 */
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TeamSelectionSlider : MonoBehaviour
{
    [SerializeField] private UIController _uiController;

    [SerializeField] private TeamSelection teamSelectionScreen;
    [SerializeField] private GameObject teamElement;
    [SerializeField] private RectTransform content;
    [SerializeField] private RectTransform scrollRectTransform;

    /// <summary>
    /// Replaced by 48 during initialization; Start builds the cards before sizing the content so
    /// that the width uses this count.
    /// </summary>
    private int teamAmount = 15;
    private int middleElementIndex;
    private bool isDraging = false;

    [SerializeField] private float lerpSpeed;

    private List<GameObject> teamElements = new List<GameObject>();
    private List<int> teamIds = new List<int>();

    private Vector2 scrollRectSize;
    [SerializeField] private float stopSlidingSpeed = 300f;

    [SerializeField] private GameObject selectButton;
    /// <summary>
    /// Starts at 0, so the select button stays hidden while the first card is centred.
    /// </summary>
    private int currentSelectedElement = 0;
    private const int EuroLeageTeamsCount = 48;

    void Start() {
        scrollRectSize = scrollRectTransform.sizeDelta;
        // A left padding of half the viewport minus half a card centres the first card; e.g. an
        // 800-wide viewport and a 200-wide card give 300.
        content.GetComponent<GridLayoutGroup>().padding.left = (int)(scrollRectSize.x/2- teamElement.GetComponent<RectTransform>().sizeDelta.x/2);
        InitializationTeamElements();
        // The width spans n-1 steps of card width plus spacing, e.g. 47 * (200 + 20) = 10340 for
        // 48 cards.
        float contentSize = (teamElement.GetComponent<RectTransform>().sizeDelta.x + content.GetComponent<GridLayoutGroup>().spacing.x) * (teamAmount - 1);
        content.sizeDelta = new Vector2(contentSize, content.sizeDelta.y);
    }
    void Update() {
        checkSlidingStatus();
    }
    private void InitializationTeamElements() {
        TeamsRankings[] dataBase = Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList.ToArray();
        teamAmount = EuroLeageTeamsCount;
        for (int i = 0; i < teamAmount; i++) {
            var newTeamElement = Instantiate(teamElement, content);
            newTeamElement.transform.Find("Icon").GetComponent<Image>().sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(dataBase[i].TeamId);
            newTeamElement.transform.Find("Name").GetComponent<Text>().text = dataBase[i].Name;
            teamElements.Add(newTeamElement);
            teamIds.Add(dataBase[i].TeamId);
        }

    }
    public void checkSlidingStatus() {
        float contentXPosition = content.GetComponent<RectTransform>().localPosition.x;
        // Snapping happens only once dragging has stopped and speed is below stopSlidingSpeed;
        // otherwise the button is hidden.
        if (Mathf.Abs (scrollRectTransform.GetComponent<ScrollRect>().velocity.x) < stopSlidingSpeed && !isDraging) {
            scrollRectTransform.GetComponent<ScrollRect>().velocity = Vector2.zero;
            // Divides the offset from the content's half-width by roughly one card step,
            // truncates, then subtracts (n-1)/2; e.g. width 200, spacing 20, 48 cards, x = -2200:
            // |(-2200 - 5170) / 219.58| = 33.56, truncated to 33, minus 23 gives 10.
            middleElementIndex = (int)Mathf.Abs((contentXPosition - content.sizeDelta.x /2)/(teamElement.GetComponent<RectTransform>().sizeDelta.x + content.GetComponent<GridLayoutGroup>().spacing.x * (teamAmount - 1) / teamAmount)) - (teamAmount - 1) / 2;
            LerpToMiddleElement(lerpSpeed);
            if (currentSelectedElement != middleElementIndex) {
                selectButton.SetActive(true);
            }
        }
        else {
            selectButton.SetActive(false);
        }
    }
    public void LerpToMiddleElement(float lerpSpeed) {
        // Clamps the index into the card range so that the lookups in OnSelectButtonClick stay
        // valid.
        if (middleElementIndex >= teamElements.Count) {
            middleElementIndex = teamElements.Count - 1;
        }
        if (middleElementIndex < 0) {
            middleElementIndex = 0;
        }
        float spacingX = content.GetComponent<GridLayoutGroup>().spacing.x;
        // The target x for card i is i card widths plus i-1 spacings, negated; e.g. i = 10 gives
        // 9*20 + 10*200 = 2180, so x = -2180.
        float endValue = spacingX * (middleElementIndex - 1) + teamElement.GetComponent<RectTransform>().sizeDelta.x * middleElementIndex;
        Vector2 newPosition = new Vector2(-endValue, content.GetComponent<RectTransform>().sizeDelta.y);
        // The position is set in a single step, not moved gradually.
        content.GetComponent<RectTransform>().localPosition = newPosition;
    }
    public void OnSelectButtonClick() {
        // teamElements and teamIds share indexes, so the middle index picks both the card and its
        // team id.
        teamElements[currentSelectedElement].transform.Find("Selected").gameObject.SetActive(false);
        teamElements[middleElementIndex].transform.Find("Selected").gameObject.SetActive(true);
        this.currentSelectedElement = middleElementIndex;
        selectButton.SetActive(false);
        teamSelectionScreen.OnTeamSelected(teamIds[middleElementIndex]);
    }
    /// <summary>
    /// While this flag is set, checkSlidingStatus skips snapping; OnEndDrag clears it.
    /// </summary>
    public void OnBeginDrag() {
        isDraging = true;
    }
    public void OnEndDrag() {
        isDraging = false;
    }
}
