/*
 * One head variant: face and hair objects with skinned meshes whose textures come from two arrays.
 * Initialize picks textures and shows the objects. Disable hides them and clears the flag so the
 * next Initialize runs again. A second Initialize before Disable is ignored.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Appearance
{
    [global::System.Serializable]
    public class HeadAppearance
    {
        [SerializeField] private GameObject _faceGameObject;
        [SerializeField] private GameObject _hairGameObject;
        [SerializeField] private string _name = string.Empty;
        [SerializeField] private SkinnedMeshRenderer _faceMesh;
        [SerializeField] private SkinnedMeshRenderer _hairMesh;
        [SerializeField] private Texture2D[] _validHairTextures;
        [SerializeField] private Texture2D[] _validFaceTextures;

        private bool _isInitialized;
        /// <summary>
        /// Face texture index from the last Initialize; 0 before any call.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// The face texture that the last Initialize picked.
        /// </summary>
        public Texture2D FaceTexture => _validFaceTextures[_currentIndex];

        public void Initialize(bool useHairCutMesh)
        {
            if (_isInitialized) return;

            // Face and hair indices are drawn separately, so random hair need not match the face
            // index. Int Range excludes the upper bound.
            _currentIndex = UnityEngine.Random.Range(0, _validFaceTextures.Length);
            _faceMesh.material.mainTexture = _validFaceTextures[_currentIndex];
            _hairMesh.material.mainTexture = _validHairTextures[UnityEngine.Random.Range(0, _validHairTextures.Length)];

            _faceGameObject.SetActive(true);
            if (useHairCutMesh)
            {
                _hairGameObject.SetActive(true);
            }
            _isInitialized = true;
        }
        public void Initialize(int appearanceIndex, bool useHairCutMesh)
        {
            if (_isInitialized) return;

            // The same index picks both face and hair, so it must be in range for both arrays.
            _currentIndex = appearanceIndex;
            _faceMesh.material.mainTexture = _validFaceTextures[appearanceIndex];
            _hairMesh.material.mainTexture = _validHairTextures[appearanceIndex];

            _faceGameObject.SetActive(true);
            if (useHairCutMesh)
            {
                _hairGameObject.SetActive(true);
            }
            _isInitialized = true;
        }
        public void Disable()
        {
            if (!_isInitialized) return;
            // Both objects are hidden even if the hair was never shown.
            _faceGameObject.SetActive(false);
            _hairGameObject.SetActive(false);
            _isInitialized = false;
        }
    }
}
