/*
 * Lazily created singleton that picks a VK platform bridge for the running platform, hosts it on a
 * GameObject kept across scene loads, and forwards its answers through OnPlatformAnswerCome. Calls
 * made where no bridge exists only log a warning. Instance stays null until Initialise has been
 * called.
 */
using UnityEngine;

namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    internal class VkPlatformManager {

        public static VkPlatformManager Instance { get; private set; }

        public event VkPlatformDelegate OnPlatformAnswerCome;

        private IVkPlatform _platform;

        private bool IsCurrentPlatformSupported {
            get {
                return _platform != null;
            }
        }

        /// <summary>
        /// Repeated calls keep the first instance.
        /// </summary>
        public static void Initialise()
        {
            if (Instance == null) {
                Instance = new VkPlatformManager();
            }
        }

        private VkPlatformManager()
        {
            // The Java bridge on Android and the logging one in the editor; on any other platform
            // _platform stays null, so the platform is reported as unsupported.
            if (Application.platform == RuntimePlatform.Android) {
                CreatePlatform<AndroidVkPlatform>();
            } else if (Application.isEditor) {
                CreatePlatform<EditorVkPlatform>();
            }
        }

        /// <summary>
        /// Creates a GameObject named after the type with that type as its component, keeps the
        /// component as the bridge, and subscribes to its answers before returning.
        /// </summary>
        private void CreatePlatform<PlatformT>() where PlatformT : IVkPlatform
        {
            System.Type classType = typeof(PlatformT);

            GameObject platformObject = new GameObject(classType.Name, classType);

            _platform = platformObject.GetComponent<IVkPlatform>();

            Object.DontDestroyOnLoad(platformObject);

            _platform.AnswerComeEvent += OnPlatformAnswerComeEvent;
        }

        /// <summary>
        /// With no subscribers the answer is dropped.
        /// </summary>
        private void OnPlatformAnswerComeEvent(VKPlatformAnswer answer)
        {
            if (OnPlatformAnswerCome != null) {
                OnPlatformAnswerCome(answer);
            }
        }

        /// <summary>
        /// Like Show, this returns after a warning when no bridge was created.
        /// </summary>
        public void SetBaseParameters(VkPlatformBaseParams baseParams)
        {
            if (!IsCurrentPlatformSupported) {
                ShowUnsupportedMessage();

                return;
            }

            _platform.SetBaseParameters(baseParams);
        }

        public void Show()
        {
            if (!IsCurrentPlatformSupported) {
                ShowUnsupportedMessage();

                return;
            }

            _platform.Show();
        }

        private void ShowUnsupportedMessage()
        {
            Debug.LogWarning("VkPlatform. Sorry, current platform is not supported");
        }
    }
}
