/*
 * Builds the list of amoeba objects for a scene, either from a fixed preset or from custom
 * settings held in its fields. Setting any object property switches the mode to Presets.None, so
 * the custom values take effect on the next scene build; setting Preset leaves those values as
 * they are. The public CreateScene is the entry point: in Cycle mode it keeps the current scene
 * until the cycle time has passed and then steps to the next preset, otherwise it rebuilds from
 * the chosen mode. The private overload always clears the scene's object list before filling it.
 */
namespace MELSALIO.ScreenSavers.Amoeba.Classes

{
    public class PresetsManager

    {
        private Presets m_ePreset = Presets.Cycle;
        /// <summary>
        /// Preset most recently shown in Cycle mode; it starts at the enum's default value and is
        /// advanced before first use, so the range check below decides where the cycle begins.
        /// </summary>
        private Presets m_ePresetCycle;
        private int m_nCycleSeconds = 60;
        private int m_nObjectsCount = 1;
        private int m_nObjectComplexity = 15;
        private ColorModes m_eObjectColors = ColorModes.Tiedye;
        private float m_fObjectSpeed;
        private float m_fObjectSize = -1;
        private float m_fObjectAlpha = -1;

        public Presets Preset {
            get { return m_ePreset; }
            set { m_ePreset = value; }
        }

        public int ObjectsCount {
            get { return m_nObjectsCount; }
            set {
                m_nObjectsCount = value;
                m_ePreset = Presets.None;
            }
        }

        public int ObjectComplexity {
            get { return m_nObjectComplexity; }
            set {
                m_nObjectComplexity = value;
                m_ePreset = Presets.None;
            }
        }

        public ColorModes ObjectColors {
            get { return m_eObjectColors; }
            set {
                m_eObjectColors = value;
                m_ePreset = Presets.None;
            }
        }

        public float ObjectSpeed {
            get { return m_fObjectSpeed; }
            set {
                m_fObjectSpeed = value; m_ePreset = Presets.None;
            }
        }

        public float ObjectSize {
            get { return m_fObjectSize; }
            set {
                m_fObjectSize = value; m_ePreset = Presets.None;
            }
        }

        public float ObjectAlpha {
            get { return m_fObjectAlpha; }
            set {
                m_fObjectAlpha = value; m_ePreset = Presets.None;
            }
        }

        public bool CreateScene(
                Scene oScene, double dTimeElapsed)

        {
            if (m_ePreset == Presets.Cycle) {
                // Below the cycle length the scene is left untouched and false tells the caller
                // nothing changed; every call at or past the length advances one preset, so how
                // often that happens depends on how the caller measures elapsed time.
                if (dTimeElapsed < m_nCycleSeconds) {
                    return false;  // nothing to change
                }
                m_ePresetCycle = m_ePresetCycle + 1;
                // Wraps back to DevilFish once the step leaves the DevilFish..Hole range, which
                // also covers the first step from the default value.
                if (m_ePresetCycle < Presets.DevilFish ||
                    m_ePresetCycle > Presets.Hole) {
                    m_ePresetCycle = Presets.DevilFish;
                }
                return CreateScene(oScene, m_ePresetCycle);
            }
            return CreateScene(oScene, m_ePreset);
        }

        private bool CreateScene(
               Scene oScene, Presets ePreset)

        {
            oScene.ObjectsInfo.Clear();

            // Custom mode adds m_nObjectsCount identical objects; a count of zero or less leaves
            // the scene empty.
            if (ePreset == Presets.None) {
                for (int n = 0; n < m_nObjectsCount; n++) {
                    oScene.ObjectsInfo.Add(
                        new AmoebaInfo(m_nObjectComplexity,
                            m_eObjectColors, m_fObjectSpeed,
                            m_fObjectSize, m_fObjectAlpha));
                }
            } else if (ePreset == Presets.DevilFish) {
                // Each preset passes complexity, colour mode, speed, size and alpha in the same
                // order as the custom branch.
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    20, ColorModes.SlowCycling, 0.0f, -1.0f, 1.0f));
            } else if (ePreset == Presets.HotStar) {
                for (int n = 0; n < 20; n++) {
                    oScene.ObjectsInfo.Add(new AmoebaInfo(5,
                        ColorModes.Red, 100000.0f, -1.0f, 1.5f));
                }
            } else if (ePreset == Presets.UnderWater) {
                for (int n = 0; n < 12; n++) {
                    oScene.ObjectsInfo.Add(new AmoebaInfo(
                        1, ColorModes.Blue, 1.0f, 200.0f, 1.5f));
                }
            } else if (ePreset == Presets.Furies) {
                for (int n = 0; n < 3; n++) {
                    oScene.ObjectsInfo.Add(new AmoebaInfo(
                        5, ColorModes.Rainbow, 1.5f, 20000.0f, 0.8f));
                }
            } else if (ePreset == Presets.Rainbow) {
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    64, ColorModes.Tiedye, 0.5f, 1000.0f, 0.5f));
            } else if (ePreset == Presets.Binary) {
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    16, ColorModes.Tiedye, 0.5f, 1000.0f, 1.0f));
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    16, ColorModes.Tiedye, 1.5f, 1000.0f, 1.0f));
            } else if (ePreset == Presets.ThreeColors) {
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    3, ColorModes.Red, 0.8f, 100.0f, 1.0f));
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    3, ColorModes.Green, 0.8f, 100.0f, 1.0f));
                oScene.ObjectsInfo.Add(new AmoebaInfo(
                    3, ColorModes.Blue, 0.8f, 100.0f, 1.0f));
            } else if (ePreset == Presets.Hole) {
                for (int n = 0; n < 64; n++) {
                    oScene.ObjectsInfo.Add(new AmoebaInfo(
                        10, ColorModes.SlowCycling, 0.0f, 10000.0f, 0.15f));
                }
            }

            // Returns true even when no branch matched and the list was left empty.
            return true;
        }
    }
}
