/*
 * Holds one user's rendering, display and placement options as SettingsStore properties, each
 * raising SettingChanged through Set when its value changes. Load fills them from a text file of
 * name=value lines: it matches each name to a public writable property by reflection and converts
 * the value with that property's type converter. SetIsGlobalIlluminationAvailable and the two
 * customer-id checks are small helpers over those properties, and CustomerDefaultSettingsValue
 * builds on the checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Settings
{
    // The current user's settings (rendering, highlighting, curtains, animation, placement), in memory, with the values
    // of a new install, and those of the user's settings file. Lengths are in millimetres.
    public class UserSettings : SettingsStore
    {
        /// <summary>
        /// Qualified with Settings. because inside this class the bare name ImageQuality means the
        /// int property, not the enum; the stored default is 1.
        /// </summary>
        private int m_imageQuality = (int)Settings.ImageQuality.GoodSoftShadows;
        private int m_renderingMode;
        private int m_nextRenderingMode = -1;
        private string m_videoController = string.Empty;
        private string m_videoDriverVersion = string.Empty;
        private bool m_is3DCameraNavigationFastRenderingModeEnabled;
        private bool m_highlightSelection = true;
        private bool m_isReflectionEnabled = true;
        private bool m_isShadowEnabled = true;
        private bool m_isGlobalIlluminationEnabled;
        /// <summary>
        /// Stays null until a value is set through SetIsGlobalIlluminationAvailable or a loaded
        /// line, so "not known yet" stays distinct from false.
        /// </summary>
        private bool? m_isGlobalIlluminationAvailable;
        private bool m_enableVisualizationEffects = true;
        private bool m_isRenderingStyleEnabled;
        private int m_shadowDensity = 50;
        private bool m_autoHideWallsAndCeil = true;
        private bool m_showView3DCurtains;
        private Size m_globalPictureSize = new Size(1600, 1200);
        private bool m_hideWallsDuringAnimation = true;
        private bool m_developersMode;
        /// <summary>
        /// Default 1000 mm, i.e. 1 m; the centre viewpoint default below is 1600 mm, i.e. 1.6 m.
        /// </summary>
        private double m_wallTileViewProjectionLineHeight = 1000;
        private double m_defaultCenterViewpointHeight = 1600;
        private bool m_moveEntireSurfaceStartingPoint;
        private ApertureTypes m_doorType = ApertureTypes.SingleDoor;
        private ApertureTypes m_windowType = ApertureTypes.Window;
        private string m_constructiveDoorPath = string.Empty;
        private string m_constructiveWindowPath = string.Empty;
        /// <summary>
        /// Empty by default, which matches neither customer check below.
        /// </summary>
        private string m_customerId = string.Empty;

        /// <summary>
        /// Exposed as an int rather than the enum, so any integer, not just 1 to 3, can be set or
        /// loaded.
        /// </summary>
        public int ImageQuality { get => m_imageQuality; set => Set(ref m_imageQuality, value); }

        public int RenderingMode { get => m_renderingMode; set => Set(ref m_renderingMode, value); }

        public int NextRenderingMode { get => m_nextRenderingMode; set => Set(ref m_nextRenderingMode, value); }

        public string VideoController { get => m_videoController; set => Set(ref m_videoController, value); }

        public string VideoDriverVersion { get => m_videoDriverVersion; set => Set(ref m_videoDriverVersion, value); }

        public bool Is3DCameraNavigationFastRenderingModeEnabled { get => m_is3DCameraNavigationFastRenderingModeEnabled; set => Set(ref m_is3DCameraNavigationFastRenderingModeEnabled, value); }

        public bool HighlightSelection { get => m_highlightSelection; set => Set(ref m_highlightSelection, value); }

        public bool IsReflectionEnabled { get => m_isReflectionEnabled; set => Set(ref m_isReflectionEnabled, value); }

        public bool IsShadowEnabled { get => m_isShadowEnabled; set => Set(ref m_isShadowEnabled, value); }

        public bool IsGlobalIlluminationEnabled { get => m_isGlobalIlluminationEnabled; set => Set(ref m_isGlobalIlluminationEnabled, value); }

        public bool? IsGlobalIlluminationAvailable { get => m_isGlobalIlluminationAvailable; set => Set(ref m_isGlobalIlluminationAvailable, value); }

        public bool EnableVisualizationEffects { get => m_enableVisualizationEffects; set => Set(ref m_enableVisualizationEffects, value); }

        public bool IsRenderingStyleEnabled { get => m_isRenderingStyleEnabled; set => Set(ref m_isRenderingStyleEnabled, value); }

        public int ShadowDensity { get => m_shadowDensity; set => Set(ref m_shadowDensity, value); }

        public bool AutoHideWallsAndCeil { get => m_autoHideWallsAndCeil; set => Set(ref m_autoHideWallsAndCeil, value); }

        public bool ShowView3DCurtains { get => m_showView3DCurtains; set => Set(ref m_showView3DCurtains, value); }

        /// <summary>
        /// Size is a struct, so Set compares width and height by value; assigning an equal size
        /// raises no event.
        /// </summary>
        public Size GlobalPictureSize { get => m_globalPictureSize; set => Set(ref m_globalPictureSize, value); }

        public bool HideWallsDuringAnimation { get => m_hideWallsDuringAnimation; set => Set(ref m_hideWallsDuringAnimation, value); }

        public bool DevelopersMode { get => m_developersMode; set => Set(ref m_developersMode, value); }

        public double WallTileViewProjectionLineHeight { get => m_wallTileViewProjectionLineHeight; set => Set(ref m_wallTileViewProjectionLineHeight, value); }

        public double DefaultCenterViewpointHeight { get => m_defaultCenterViewpointHeight; set => Set(ref m_defaultCenterViewpointHeight, value); }

        public bool MoveEntireSurfaceStartingPoint { get => m_moveEntireSurfaceStartingPoint; set => Set(ref m_moveEntireSurfaceStartingPoint, value); }

        public ApertureTypes DoorType { get => m_doorType; set => Set(ref m_doorType, value); }

        public ApertureTypes WindowType { get => m_windowType; set => Set(ref m_windowType, value); }

        public string ConstructiveDoorPath { get => m_constructiveDoorPath; set => Set(ref m_constructiveDoorPath, value); }

        public string ConstructiveWindowPath { get => m_constructiveWindowPath; set => Set(ref m_constructiveWindowPath, value); }

        /// <summary>
        /// Set uses case-sensitive string equality, so changing only the letter case raises
        /// SettingChanged, even though the customer checks ignore case.
        /// </summary>
        public string CustomerId { get => m_customerId; set => Set(ref m_customerId, value); }

        /// <summary>
        /// Reads the whole file, then handles each line on its own. The text before the first '='
        /// is trimmed and looked up as a public property name, case-sensitively. The text after it
        /// is trimmed and converted with the property type's converter under the invariant culture.
        /// For example "ShadowDensity = 70" sets 70 and raises SettingChanged, and a later line
        /// with the same name overwrites it. A missing or unreadable file throws from
        /// File.ReadAllLines before any line is applied.
        /// </summary>
        public void Load(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                // equals > 0 skips lines without '=' and lines that start with '=', since they
                // have no name; unknown names give null and are skipped.
                PropertyInfo property = equals > 0 ? GetType().GetProperty(line.Substring(0, equals).Trim()) : null;
                try
                {
                    // Read-only properties are skipped. A conversion or setter failure is reported
                    // for that line only, and loading carries on with the next line.
                    if (property != null && property.CanWrite)
                        property.SetValue(this, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(line.Substring(equals + 1).Trim()));
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("UserSettings::Load", file + ": " + line, ex, "", false);
                }
            }
        }

        /// <summary>
        /// Lets callers pass a plain bool; after this call the value is true or false, not null,
        /// until something else writes it.
        /// </summary>
        public void SetIsGlobalIlluminationAvailable(bool available)
        {
            IsGlobalIlluminationAvailable = available;
        }

        /// <summary>
        /// Both checks compare ordinally and ignore case, so any letter casing of the fixed id
        /// matches; a null or empty CustomerId matches neither.
        /// </summary>
        public bool CurrentCustomerIdIsBrivalia()
        {
            return string.Equals(CustomerId, "Brivalia", System.StringComparison.OrdinalIgnoreCase);
        }

        public bool CurrentCustomerIdIsPelvabex()
        {
            return string.Equals(CustomerId, "Pelvabex", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
