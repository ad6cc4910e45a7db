/*
 * Picks the real-time 3D engine and related quality options from the stored user settings and the
 * best detected video controller. ApplyRenderingSettings first runs UpdateGlobalRenderingSettings:
 * when the adapter, or in mode 0 the driver, differs from what was recorded, it schedules a
 * NextRenderingMode and sets image quality. The pending mode is then promoted to RenderingMode.
 * Mode 0 selects ObiEngine, while modes 1 and 2 select ThreeEngine unless driver, DirectX 11 or
 * video memory checks push them back to mode 0. The static queries repeat these hardware checks
 * for other callers.
 */
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System.Windows.Forms;
using Priteza3D.Exporter;
using System.Collections.Generic;
using Priteza.Framework.Settings;

namespace App.Materials
{
    public sealed class RenderingModeSelector
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static RenderingModeSelector instance;

        /// <summary>
        /// Threshold compared against the controller's Ram value; the blacklisted adapters are also
        /// accepted from 512 upward.
        /// </summary>
        private static int MIN_AMOUNT_OF_RAM = 1024;

        /// <summary>
        /// These names make up the list searched by IsOnBlackList.
        /// </summary>
        private static string VIDEO_CONTROLLER_NAME1 = "AMD Radeon(TM) Graphics";
        private static string VIDEO_CONTROLLER_NAME2 = "AMD Radeon (TM) Graphics";
        private static string VIDEO_CONTROLLER_NAME3 = "AMD Radeon(TM) 610M";
        private static string VIDEO_CONTROLLER_NAME6 = "AMD Radeon 780M Graphics";
        private static string VIDEO_CONTROLLER_NAME7 = "AMD Radeon(TM) 890M Graphics";
        private static string VIDEO_CONTROLLER_NAME8 = "AMD Radeon(TM) 860M Graphics";
        private static string VIDEO_CONTROLLER_NAME9 = "AMD Radeon 760M Graphics";


        public static RenderingModeSelector Instance
        {
            get
            {
                return instance ?? (instance = new RenderingModeSelector());
            }
        }

        private static bool IsOnBlackList(string name)
        {
            // Without this guard an empty name would match every entry, because every string
            // contains the empty string.
            if (string.IsNullOrEmpty(name))
                return false;

            List<string> list = new List<string>();
            list.Add(VIDEO_CONTROLLER_NAME1);
            list.Add(VIDEO_CONTROLLER_NAME2);
            list.Add(VIDEO_CONTROLLER_NAME3);
            list.Add(VIDEO_CONTROLLER_NAME6);
            list.Add(VIDEO_CONTROLLER_NAME7);
            list.Add(VIDEO_CONTROLLER_NAME8);
            list.Add(VIDEO_CONTROLLER_NAME9);

            foreach (string text in list)
            {
                // Matches when a listed name contains the trimmed, upper-cased input; e.g. " amd
                // radeon 780m " matches "AMD Radeon 780M Graphics", but a name longer than any
                // entry never matches.
                if (text.ToUpper().Contains(name?.ToUpper()?.Trim()))
                    return true;
            }

            return false;
        }

        public void ApplyRenderingSettings()
        {
            UpdateGlobalRenderingSettings();

            UserSettings currentUserSettings = Get.PritezaSettings.CurrentUserSettings;            
            // -1 means nothing is pending; a scheduled mode is applied once and then cleared.
            if (currentUserSettings.NextRenderingMode != -1)
            {
                currentUserSettings.RenderingMode = currentUserSettings.NextRenderingMode;
                currentUserSettings.NextRenderingMode = -1;
            }

            var bestVideoController = HardwareInfo.GetBestVideoController();
            // Only modes 0, 1 and 2 are handled; any other stored value throws.
            switch (currentUserSettings.RenderingMode)
            {
                case 0:
                    {
                        if (RealTime3DExportersFactory.Instance.EngineType != RealTime3DEngines.ObiEngine)
                            RealTime3DExportersFactory.Instance.EngineType = RealTime3DEngines.ObiEngine;
                        break;
                    }
                case 1:
                case 2:
                    {
                        // Outdated NVIDIA driver on a capable card: OK opens the driver page and
                        // ends the process at once through Environment.Exit, while Cancel stores
                        // mode 0 and continues as case 0.
                        if (HardwareInfo.IsNVIDIA_Driver_Outdated() && RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available && HardwareInfo.GetBestVideoController().Ram >= MIN_AMOUNT_OF_RAM)
                        {
                            var result = PritezaMessageBox.Show(FrameworkStrings.ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER_DRIVER + " " + FrameworkStrings.PLEASE_DOWNLOAD_AND_INSTALL_IT, PritezaMessageBoxTypes.OkCancel, true, null);

                            if (result == DialogResult.OK)
                            {
                                OpenGeForce();
                                System.Windows.Forms.Application.Exit();
                                System.Environment.Exit(0);
                            }
                            else
                            {
                                currentUserSettings.RenderingMode = 0;
                                goto case 0;
                            }
                        }

                        // Falls back when DirectX 11 is missing or Ram is known and below the
                        // minimum. Example: Ram 768 on "AMD Radeon 780M Graphics" is blacklisted
                        // and at least 512, so it stays on ThreeEngine; Ram 768 on another named
                        // adapter drops to ObiEngine; "Unknown_Video_Adapter" is never dropped
                        // here.
                        if (!RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available || (bestVideoController.Ram != 0L && bestVideoController.Ram < MIN_AMOUNT_OF_RAM))
                        {
                            if ((!IsOnBlackList(bestVideoController.Name) || bestVideoController.Ram < 512) && bestVideoController.Name != "Unknown_Video_Adapter")
                            {
                                currentUserSettings.RenderingMode = (int)RealTime3DEngines.ObiEngine;
                                goto case 0;
                            }
                        }

                        if (RealTime3DExportersFactory.Instance.EngineType != RealTime3DEngines.ThreeEngine)
                            RealTime3DExportersFactory.Instance.EngineType = RealTime3DEngines.ThreeEngine;

                        break;
                    }
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            // Changes only the stored mode; the engine type picked by the switch above is not
            // revisited in this call.
            if (CustomerDefaultSettingsValue.NeedOverrideObiSettings(Get.PritezaSettings) && (bestVideoController.Ram >= 8192 || Has3070OrBetterCard()))
                currentUserSettings.RenderingMode = 2;

            // Stored after the mode decision so the settings reflect the current best controller.
            Get.PritezaSettings.CurrentUserSettings.SetIsGlobalIlluminationAvailable(IsGlobalIlluminationAvailable());
        }

        private void UpdateGlobalRenderingSettings()
        {
            VideoControllerInfo bestVideoController = HardwareInfo.GetBestVideoController();

            // Reruns only when the recorded controller string changed, or the driver version
            // changed while in mode 0, so an unchanged machine keeps the user's choices.
            if (Get.PritezaSettings.CurrentUserSettings.VideoController != bestVideoController.ToString() || (Get.PritezaSettings.CurrentUserSettings.RenderingMode == 0 && Get.PritezaSettings.CurrentUserSettings.VideoDriverVersion != bestVideoController.Driver))
            {
                if (RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available)
                {
                    // Scheduled here and promoted by ApplyRenderingSettings right after this
                    // method returns.
                    Get.PritezaSettings.CurrentUserSettings.NextRenderingMode = (int)RealTime3DEngines.ThreeEngine;

                    // Quality is set before the correction because CorrectQualitySettings reads
                    // the level chosen here.
                    SetImageQuality();

                    CorrectQualitySettings();
                }
                else
                    Get.PritezaSettings.CurrentUserSettings.NextRenderingMode = (int)RealTime3DEngines.ObiEngine;

                // Recording the current controller and driver stops this branch from running again
                // until one of them changes.
                Get.PritezaSettings.CurrentUserSettings.VideoController = bestVideoController.ToString();
                Get.PritezaSettings.CurrentUserSettings.VideoDriverVersion = bestVideoController.Driver;
            }
        }

        public static bool IsAdvancedRenderingSupported()
        {
            var bestVideoController = HardwareInfo.GetBestVideoController();

            // DirectX 11 is required, plus Ram at or above the minimum, an unknown adapter name,
            // or a blacklisted adapter with Ram of at least 512.
            return RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available && ((bestVideoController.Ram >= MIN_AMOUNT_OF_RAM) || (bestVideoController.Name == "Unknown_Video_Adapter") || (bestVideoController.Ram >= 512L && IsOnBlackList(bestVideoController.Name)));
        }

        public static bool IsGlobalIlluminationAvailable()
        {
            var bestVideoController = HardwareInfo.GetBestVideoController();

            // These adapters are excluded by exact name, Snapdragon by substring; the null check
            // only protects the Contains call.
            if (bestVideoController.Name == "Intel(R) UHD Graphics 770" || bestVideoController.Name == "Intel(R) Iris(R) Xe Graphics" || bestVideoController.Name == "Parallels Display Adapter (WDDM)" || (bestVideoController.Name != null && bestVideoController.Name.Contains("Snapdragon(R)")))
                return false;

            return IsAdvancedRenderingSupported();
        }

        private static void SetImageQuality()
        {
            // Later checks overwrite earlier ones: Ram 4096 gives BestSoftShadows, and Ram 8192 or
            // a listed card gives UltraSoftShadows.
            Get.PritezaSettings.CurrentUserSettings.ImageQuality = (int)ImageQuality.GoodSoftShadows;

            if (HardwareInfo.GetBestVideoController().Ram >= 2048)
                Get.PritezaSettings.CurrentUserSettings.ImageQuality = (int)ImageQuality.BestSoftShadows;

            if (HardwareInfo.GetBestVideoController().Ram >= 8192 || Has3070OrBetterCard())
                Get.PritezaSettings.CurrentUserSettings.ImageQuality = (int)ImageQuality.UltraSoftShadows;
        }

        private static bool Has3070OrBetterCard()
        {
            // Case-insensitive substring match on model numbers, so vendor prefixes and suffixes
            // in the name do not matter.
            string videoCardName = HardwareInfo.GetBestVideoController().Name.ToUpper();
            return videoCardName.Contains("GTX 1080") || videoCardName.Contains("GTX 1070") || videoCardName.Contains("RTX 2070") || videoCardName.Contains("RTX 2080") ||
                   videoCardName.Contains("RTX 3060") || videoCardName.Contains("RTX 3070") || videoCardName.Contains("RTX 3080") ||
                   videoCardName.Contains("RTX 3090") || videoCardName.Contains("RTX 4060") || videoCardName.Contains("RTX 4070") || videoCardName.Contains("RTX 4080") || videoCardName.Contains("RTX 4090") ||
                   videoCardName.Contains("RTX 5060") || videoCardName.Contains("RTX 5070") || videoCardName.Contains("RTX 5080") || videoCardName.Contains("RTX 5090");
        }

        private static void CorrectQualitySettings()
        {
            // Fast camera-navigation rendering is switched on only for the lowest quality tier.
            if (Get.PritezaSettings.CurrentUserSettings.ImageQuality == (int)ImageQuality.GoodSoftShadows)
                Get.PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled = true;
        }

        public static bool IsDirectX11Sufficient()
        {
            var bestVideoController = HardwareInfo.GetBestVideoController();

            // Same test as IsAdvancedRenderingSupported except that Ram 0, treated elsewhere in
            // this class as an unknown amount, also counts as sufficient.
            return RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available && ((bestVideoController.Ram == 0L) || (bestVideoController.Ram >= MIN_AMOUNT_OF_RAM) || (bestVideoController.Ram >= 512L && IsOnBlackList(HardwareInfo.GetBestVideoController().Name)) || bestVideoController.Name == "Unknown_Video_Adapter");
        }

        public static bool IsDriverUpdateRequired()
        {
            VideoControllerInfo bestVideoController = HardwareInfo.GetBestVideoController();

            // Mirrors the prompt condition in ApplyRenderingSettings but also accepts Ram 0.
            return HardwareInfo.IsNVIDIA_Driver_Outdated() && RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available
                && (bestVideoController.Ram == 0 || bestVideoController.Ram >= MIN_AMOUNT_OF_RAM);
        }

        private static void OpenGeForce()
        {
            try
            {
                // Exceptions are swallowed so the exit that follows in ApplyRenderingSettings
                // still runs.
                System.Diagnostics.Process.Start("www.geforce.com/drivers");
            }
            catch { }
        }
    }
}
