/*
 * Builds one Amoeba per entry in ObjectsInfo and, on every frame, advances and draws each one with
 * OpenGL blending. A caller fills ObjectsInfo, calls SetScreenSize and Create, then calls Render
 * once per frame. Create throws away earlier objects, so it has to run again after ObjectsInfo
 * changes. Each Amoeba keeps its own clock, Star, Sparks and Smoke. RenderAmoeba updates them in
 * that order and then has Smoke draw using the stored screen size.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Classes.OpenGL;

namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
    public class Scene
    {
        // Constants
        private const uint c_nSmoothShading = 7425;
        private const uint c_nBlend = Imports.GL_BLEND;
        private const uint c_nTexture2D = Imports.GL_TEXTURE_2D;
        private const uint c_nSrcAlphaMode = Imports.GL_SRC_ALPHA;
        /// <summary>
        /// Used as the destination factor with source alpha as the source factor, so each fragment
        /// adds its alpha-scaled colour to what is already drawn.
        /// </summary>
        private const uint c_nOneMode = 1;

        // Properties
        public List<AmoebaInfo> ObjectsInfo
        {
            get
            {
                return m_arObjectsInfo;
            }
        }

        // Methods
        public void SetScreenSize(int nScreenWidth, int nScreenHeight)
        {
            m_fScreenWidth = nScreenWidth;
            m_fScreenHeight = nScreenHeight;
        }

        public void Create(double dCurrentTime)
        {
            m_arObjects.Clear();

            if (m_arObjectsInfo.Count < 1)
                return;

            // The default size shrinks as the first entry's complexity and the object count grow.
            // For example, complexity 10 with 5 objects gives 50000 / 50 = 1000. Max(1, …) keeps a
            // product of zero from dividing by zero.
            float fBaseSize = (float)(50000) / Math.Max(1, m_arObjectsInfo[0].Complexity * m_arObjectsInfo.Count);
            // The default alpha drops by 0.025 per object. For example, 5 objects give 2 - 0.125 =
            // 1.875 and 20 objects give 1.5.
            float fBaseAlpha = 2.0f - 0.5f * m_arObjectsInfo.Count / 20.0f;

            for (int i = 0; i < m_arObjectsInfo.Count; i++)
            {
                // A Size or Alpha of zero or less in the info entry selects the computed default.
                // Size becomes the stream width and alpha becomes the brightness factor.
                float fSize = (m_arObjectsInfo[i].Size > 0) ? m_arObjectsInfo[i].Size: fBaseSize;
                float fAlpha = (m_arObjectsInfo[i].Alpha > 0) ? m_arObjectsInfo[i].Alpha: fBaseAlpha;

                Amoeba oAmoeba = CreateAmoeba(dCurrentTime, m_arObjectsInfo[i].Complexity, m_arObjectsInfo[i].Color, fSize, m_arObjectsInfo[i].Speed, fAlpha);

                if (oAmoeba != null)
                    m_arObjects.Add(oAmoeba);
            }
        }

        private Amoeba CreateAmoeba(double dCurrentTime, int nSparks, ColorModes eColorMode, float fThickness, float fSpeed, double dBriteFactor)
        {
            Amoeba oAmoeba = new Amoeba();
            if (oAmoeba == null)
                return null;

            // A random offset of 0 to 300 shifts each amoeba's clock, so several amoebas do not
            // start in the same phase.
            oAmoeba.dTimeOffset = Common.RandomFloat(0.0f, 300.0f);
            oAmoeba.nCurrentFrame = 0;
            oAmoeba.dTimePrev = 0.0;
            oAmoeba.dTimeCurrent = dCurrentTime + oAmoeba.dTimeOffset;
            oAmoeba.dTimeDelta = oAmoeba.dTimeCurrent - oAmoeba.dTimePrev;
            oAmoeba.nSparksCount = nSparks;
            oAmoeba.fStreamWidth = fThickness;
            oAmoeba.ColorMode = eColorMode;
            oAmoeba.dBriteFactor = dBriteFactor;

            oAmoeba.Star.RotationSpeed = fSpeed;

            for (int i = 0; i < Common.c_nSparksCount; i++)
            {
                // Phases are spread as fractions (i + 1) / 13 of c_dPhaseMaximum. They are set for
                // all c_nSparksCount slots, not just for the nSparks that RenderAmoeba later
                // updates.
                oAmoeba.Sparks[i].Phase = (Common.c_dPhaseMaximum * (i + 1) / 13.0);
                oAmoeba.Sparks[i].Update(oAmoeba);
            }

            // Sets nParticleDead to 1 for all 900 × 4 smoke entries before the first frame.
            for (int i = 0; i < 900; i++)
                for (int j = 0; j < 4; j++)
                    oAmoeba.Smoke.arParticles[i].nParticleDead[j] = 1;

            return oAmoeba;
        }

        public void Render(double dCurrentTime, double dCorrectBrightness)
        {
            for (int i = 0; i < m_arObjects.Count; i++)
                RenderAmoeba(dCurrentTime, m_arObjects[i], dCorrectBrightness * m_arObjects[i].dBriteFactor);
        }

        private void RenderAmoeba(double dCurrentTime, Amoeba oAmoeba, double dBrightness)
        {
            oAmoeba.nCurrentFrame++;
            oAmoeba.dTimePrev = oAmoeba.dTimeCurrent;
            oAmoeba.dTimeCurrent = dCurrentTime + oAmoeba.dTimeOffset;

            oAmoeba.dTimeDelta = oAmoeba.dTimeCurrent - oAmoeba.dTimePrev;
            // This is a damping factor scaled by the elapsed time, so the result does not depend
            // on frame rate: two half-length steps multiply to the same value as one full step. A
            // delta of 1/85 gives 0.9965, and a delta of 0 gives 1.
            oAmoeba.fSlowParticles = (float)Math.Pow(0.9965, oAmoeba.dTimeDelta * 85);

            // The Star is updated before the sparks, and the sparks before the smoke, because each
            // update reads state from the shared Amoeba.
            oAmoeba.Star.Update(oAmoeba);

            Imports.glShadeModel(c_nSmoothShading);
            Imports.glEnable(c_nBlend);
            Imports.glBlendFunc(c_nSrcAlphaMode, c_nOneMode);

            for (int i = 0; i < oAmoeba.nSparksCount; i++)
            {
                // Each spark's colour is reset to opaque white before its Update on every frame.
                oAmoeba.Sparks[i].fColor[0] = 1.0f;
                oAmoeba.Sparks[i].fColor[1] = 1.0f;
                oAmoeba.Sparks[i].fColor[2] = 1.0f;
                oAmoeba.Sparks[i].fColor[3] = 1.0f;

                oAmoeba.Sparks[i].Update(oAmoeba);
            }

            oAmoeba.Smoke.Update(oAmoeba);

            Imports.glEnable(c_nBlend);
            Imports.glEnable(c_nTexture2D);
            Imports.glBlendFunc(c_nSrcAlphaMode, c_nOneMode);

            oAmoeba.Smoke.Draw(m_fScreenWidth, m_fScreenHeight, oAmoeba, (float)dBrightness);

            // Texturing and blending are both left disabled after each amoeba is drawn.
            Imports.glDisable(c_nTexture2D);
            Imports.glDisable(c_nBlend);
        }

        // Members
        private float m_fScreenWidth = 10.0f;
        private float m_fScreenHeight = 10.0f;
        private List<AmoebaInfo> m_arObjectsInfo = new List<AmoebaInfo>();
        private List<Amoeba> m_arObjects = new List<Amoeba>();
    }
}
