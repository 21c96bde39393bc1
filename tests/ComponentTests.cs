/*
 * Exercises common UI and appearance components one at a time on a root object built in the
 * constructor, passing private field names with their values to Add and New to wire each
 * component. Each test builds only the objects its component needs under _root. It then drives the
 * component by a direct call, a scroll position, a PlayerPrefs value or the host clock. Finally it
 * checks the visibility, colour, sprite, texture or text the component changed.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Content.Scripts.Core.Pawn.Appearance;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.SceneParts;

namespace Tests
{
    /// <summary>
    /// The common components that no screen of the first commit starts, each on its own rule.
    /// </summary>
    public class ComponentTests : GameTest
    {
        private readonly Transform _root;

        /// <summary>
        /// xUnit makes a new instance of the test class for each test, so every test builds under
        /// its own fresh "Components" root.
        /// </summary>
        public ComponentTests()
        {
            _root = Object("Components", null).transform;
        }

        [Fact]
        public void ScrollBarDotsFollowTheHorizontalPositionAndOnePageHidesItsDot()
        {
            var scrollRect = Object("Scroll", _root).AddComponent<ScrollRect>();
            var step = Object("Step", _root);
            // The step's own Image is its fill image; this step is handed over as the prefab, and
            // after Initialize(4) the test expects four children with an Image each under Steps.
            var stepPrefab = Add<ScrollBarStep>(step, "_fillImage", step.AddComponent<Image>());
            var indicator = Add<ScrollBarIndicator>(Object("Indicator", _root), "_scrollRect", scrollRect,
                "_scrollBarStepsParrent", Object("Steps", _root).transform, "_scrollBarStepPrefab", stepPrefab);
            var steps = _root.Find("Steps");
            int changedTo = -1;
            // -1 marks that OnStepChanged has not fired yet, so a real step index, 0 included, is
            // told apart from no event.
            indicator.OnStepChanged += v => changedTo = v;

            indicator.Initialize(4);
            // The ScrollRect stub raises onValueChanged inside this setter, so the indicator can
            // react and the checks below run without waiting a frame.
            scrollRect.horizontalNormalizedPosition = 0.6f;

            Assert.Equal(2, changedTo);
            // Only step 2 is lit: its Image alpha is 1 and the other three are 0, read in the
            // order the steps were added under Steps.
            Assert.Equal(new[] {0f, 0f, 1f, 0f}, Array.ConvertAll(new[] {0, 1, 2, 3}, i => steps.GetChild(i).GetComponent<Image>().color.a));
            // Position 1, the right end, moves the indicator onto the last of the four steps,
            // index 3.
            scrollRect.horizontalNormalizedPosition = 1f;
            Assert.Equal(3, changedTo);

            // A second indicator on the same ScrollRect, with its own Steps parent, shows how a
            // single page is drawn.
            var single = Add<ScrollBarIndicator>(Object("Single", _root), "_scrollRect", scrollRect,
                "_scrollBarStepsParrent", Object("SingleSteps", _root).transform, "_scrollBarStepPrefab", stepPrefab);
            single.Initialize(1);
            Assert.False(_root.Find("SingleSteps").GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void TournamentViewShowsTheLockedPanelInPlaceOfTheResult()
        {
            var icon = Image(_root, "Result");
            var locked = Object("Locked", _root);
            var view = New<TournamentView>("_resultIcon", icon, "_lockedPanel", locked);

            // Locking swaps the result icon for the locked panel, and unlocking swaps them back;
            // both states are checked on activeSelf.
            view.SetLockedPanelActive(true);
            Assert.False(icon.gameObject.activeSelf);
            Assert.True(locked.activeSelf);
            view.SetLockedPanelActive(false);
            Assert.True(icon.gameObject.activeSelf);
            Assert.False(locked.activeSelf);
        }

        [Fact]
        public void RotateTurnsAHundredDegreesASecondAboutY()
        {
            var rotate = Object("Rotating", _root).AddComponent<Rotate>();

            // At 100 degrees a second, half a second of host time gives 50 degrees about y.
            Host.Wait(0.5f);

            // Precision 0 rounds both values to whole degrees, so a small per-frame overshoot or
            // shortfall still passes; x must stay 0 to three decimals.
            Assert.Equal(50f, rotate.transform.eulerAngles.y, 0);
            Assert.Equal(0f, rotate.transform.eulerAngles.x, 3);
        }

        [Fact]
        public void ReporterGuiDrawsTheLoggedLines()
        {
            // The holder starts inactive so both components are on it before SetActive(true)
            // activates them together.
            var holder = Object("Log", _root, false);
            holder.AddComponent<Reporter>();
            holder.AddComponent<ReporterGUI>();
            holder.SetActive(true);
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured for the assertion, and the finally block restores the
            // real console even if logging or waiting throws, so later tests still write to it.
            Console.SetOut(output);
            try
            {
                Debug.Log("kick taken");
                // One frame of host time gives the reporter its chance to draw the logged line.
                Host.Wait(Example.Host.FrameTime);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("[Reporter] Log: kick taken", output.ToString());
        }

        [Fact]
        public void RatingRowsTurnWhiteWhenLitAndKeepTheirColourOtherwise()
        {
            // Builds one row of type T with its Frame image hidden and its highlighted background
            // "Lit" inactive, each holder a child named after its role.
            IRatingElement Row<T>() where T : Component, IRatingElement
            {
                var row = Object(typeof(T).Name, _root);
                var frame = Image(row.transform, "Frame");
                frame.gameObject.SetActive(false);
                return Add<T>(row, "_positionHolder", Example.SceneParts.Text(row.transform, "Position"), "_nameHolder", Example.SceneParts.Text(row.transform, "Name"),
                    "_pointsHolder", Example.SceneParts.Text(row.transform, "Points"), "_positionFrameHolder", frame, "_highlightedBackground", Object("Lit", row.transform, false));
            }

            // Both row types go through the same checks, through the IRatingElement interface.
            foreach (var row in new[] {Row<TeamInRatingView>(), Row<PlayerInRatingView>()})
            {
                row.SetTextColor(Color.red);
                // Unlit, the name keeps the red set just before; lit, the points turn white.
                row.SetHighlightedBackgroundState(false);
                Assert.Equal(Color.red, row.NameHolder.color);
                row.SetHighlightedBackgroundState(true);
                Assert.Equal(Color.white, row.PointsHolder.color);
                row.SetPositionFrame(Color.blue);
                // IRatingElement does not expose transform, so the row is cast to Component to
                // find its Frame, which the test expects SetPositionFrame to show.
                Assert.True(((Component) row).transform.Find("Frame").gameObject.activeSelf);
            }
        }

        [Fact]
        public void TeamRatingRowShowsTheMovementItIsGiven()
        {
            var movement = Image(_root, "Movement");
            var row = Add<TeamInRatingView>(Object("Row", _root), "_positionIndicatorHolder", movement);

            // The sprite of the image passed in, a placeholder named Up, is expected to land on
            // the row's movement holder.
            row.SetPositionInmdicator(Image(_root, "Up", Placeholder("Up")));

            Assert.Equal("Up", movement.sprite.name);
        }

        [Fact]
        public void ARequestedAppearanceShowsThatHeadWithThatFaceOnTheSkin()
        {
            // Builds head number head: inactive Face and Hair parts named like Face0 and Hair0,
            // each with a mesh whose material is named after the part, and two textures per part
            // named like Face0.0 and Face0.1.
            HeadAppearance Head(Transform pawn, int head)
            {
                GameObject Part(string name) => Object($"{name}{head}", pawn, false);
                SkinnedMeshRenderer Mesh(GameObject part)
                {
                    var mesh = part.AddComponent<SkinnedMeshRenderer>();
                    mesh.sharedMaterials = new[] {new Material(part.name)};
                    return mesh;
                }
                Texture2D[] Textures(string name) => new[] {0, 1}.Select(v => new Texture2D(1, 1) {name = $"{name}{head}.{v}"}).ToArray();
                var face = Part("Face");
                var hair = Part("Hair");
                return New<HeadAppearance>("_faceGameObject", face, "_hairGameObject", hair, "_faceMesh", Mesh(face),
                    "_hairMesh", Mesh(hair), "_validFaceTextures", Textures("Face"), "_validHairTextures", Textures("Hair"));
            }
            var model = Object("Pawn", _root);
            var body = model.AddComponent<SkinnedMeshRenderer>();
            body.sharedMaterials = new[] {new Material("Skin"), new Material("Boots")};
            var appearance = Add<PawnAppearance>(model, "_headAppearances", new[] {Head(model.transform, 0), Head(model.transform, 1)},
                "_bodyMesh", body, "_skinMaterialName", "Skin", "_bootsMaterialName", "Boots");

            // With both arguments 1, head 0's face stays hidden, head 1's hair shows, and both
            // head 1's face and the body's skin material (index 0) get the texture named Face1.1.
            appearance.GenerateAppearance(1, 1);

            Assert.False(model.transform.Find("Face0").gameObject.activeSelf);
            Assert.True(model.transform.Find("Hair1").gameObject.activeSelf);
            Assert.Equal("Face1.1", model.transform.Find("Face1").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
            Assert.Equal("Face1.1", body.materials[0].mainTexture.name);
        }

        [Fact]
        public void LocalisedTextFollowsTheChosenLanguage()
        {
            var label = Example.SceneParts.Text(_root, "Paused");
            var localisation = Add<LocalisationController>(label.gameObject, "_text", label, "_texts", new[]
            {
                new LocalisationController.LocalisedText {Language = LanguagesEnum.English, Text = "PAUSE"},
                new LocalisationController.LocalisedText {Language = LanguagesEnum.Spanish, Text = "PAUSA"}
            });

            // The first Initialize is expected to give English; once Spanish is stored under
            // LanguageSaveKey as its int value, a second Initialize gives the Spanish text.
            localisation.Initialize();
            Assert.Equal("PAUSE", label.text);
            PlayerPrefs.SetInt(LocalisationController.LanguageSaveKey, (int) LanguagesEnum.Spanish);
            localisation.Initialize();
            Assert.Equal("PAUSA", label.text);
        }
    }
}
