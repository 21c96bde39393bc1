/*
 * Dresses a pawn body by picking one head variant from the list and tinting the body skin to match
 * that head's face. It also assigns random boots and a team uniform texture to named materials on
 * the body renderer. Each generate call first disables every head so the chosen one can initialize
 * again.
 */
using Assets.Content.Scripts.System;
using System.Linq;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Appearance
{
    public class PawnAppearance : MonoBehaviour
    {
        [SerializeField] private HeadAppearance[] _headAppearances;
        [SerializeField] private Renderer _bodyMesh;
        [SerializeField] private string _skinMaterialName = string.Empty;
        [SerializeField] private string _bootsMaterialName = string.Empty;
        [SerializeField] private string _uniformMaterialName = string.Empty;
        [SerializeField] private int _bootsTexturesMaxIndex = 8;

        private int _headIndex;

        public void GenerateAppearance()
        {
            _headIndex = UnityEngine.Random.Range(0, _headAppearances.Length);
            // Disabling all heads also clears their initialized flags; without this the chosen
            // head's Initialize would return early.
            ResetAppearance();
            ActivateHeadAppearance();
            // Must follow head activation, since FaceTexture reads the index chosen there.
            ActivateRandomBodySkinAppearance();
            ActivateRandomBootsAppearance();
        }
        /// <summary>
        /// Shows the head variant at hairIndex with its textures at faceIndex.
        /// </summary>
        public void GenerateAppearance(int hairIndex, int faceIndex)
        {
            _headIndex = hairIndex;
            ResetAppearance();
            _headAppearances[_headIndex].Initialize(faceIndex, true);
            ActivateRandomBodySkinAppearance();
            ActivateRandomBootsAppearance();
        }
        public void SetUniform(int teamId)
        {
            // Renderer.materials yields per-renderer instances whose names carry the " (Instance)"
            // suffix, hence the appended text. If no name matches, Find returns null and the
            // assignment throws.
            _bodyMesh.materials.ToList().Find(v => v.name == _uniformMaterialName + " (Instance)").mainTexture = ApplicationController.Instance.ContentProvider.GetPlayerModelTexture(teamId);
        }
        private void ActivateHeadAppearance()
        {
            _headAppearances[_headIndex].Initialize(true);
        }
        private void ActivateRandomBootsAppearance()
        {
            // The boots index is drawn from 0 up to _bootsTexturesMaxIndex - 1, so the default 8
            // gives 0 to 7.
            _bodyMesh.materials.ToList().Find(v => v.name == _bootsMaterialName + " (Instance)").mainTexture = ApplicationController.Instance.ContentProvider.GetPlayerBootsTexture(UnityEngine.Random.Range(0, _bootsTexturesMaxIndex));
        }
        private void ActivateRandomBodySkinAppearance()
        {
            _bodyMesh.materials.ToList().Find(v => v.name == _skinMaterialName + " (Instance)").mainTexture = _headAppearances[_headIndex].FaceTexture;
        }
        private void ResetAppearance()
        {
            for (int i = 0; i < _headAppearances.Length; i++)
            {
                _headAppearances[i].Disable();
            }
        }
    }
}
