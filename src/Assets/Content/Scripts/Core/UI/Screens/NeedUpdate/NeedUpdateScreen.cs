/*
 * A screen with no setup work: Initialize returns at once.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NeedUpdate {
    public class NeedUpdateScreen : MonoBehaviour, IScreen {
        public void Initialize() {
            return;
        }
    }
}
