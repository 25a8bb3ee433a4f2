namespace MELSALIO.Classes.OpenGL.Utility
{
    /// <summary>
    /// ViewModel - базовый класс для видов
    /// </summary>
    public class ViewModel
    {
        /// <summary>
        /// Starts true so that the first Render sets up the projection.
        /// </summary>
        protected bool m_bRefresh = true; // Нужны ли обновления

        /// <summary>
        /// NeedRefresh - нужно ли обновить вид
        /// </summary>
        public bool NeedRefresh
        {
            get { return m_bRefresh; }
        }

        /// <summary>
        /// Render - выполняет системные операции и отрисовку в рамках вида (ortho, lookat etc.)
        /// </summary>
        public virtual void Render()
        {
        }

        /// <summary>
        /// Update - обновляет вид (размер окна изменился)
        /// </summary>
        /// <param name="nWidth">ширина вида</param>
        /// <param name="nHeight">высота вида</param>
        public virtual void Update(int nWidth, int nHeight)
        {
        }
    }

    /// <summary>
    /// ViewOrtho - ортогональный вид
    /// </summary>
    public class ViewOrtho : ViewModel
    {
        /// <summary>
        /// Placeholder size used until the first Update.
        /// </summary>
        private int m_nWidth = 10; // Ширина вида
        private int m_nHeight = 10; // Высота вида

        /// <summary>
        /// Render - выполняет системные операции и отрисовку в рамках вида
        /// </summary>
        public override void Render()
        {
            // Если необходима перенастройка проекции
            if (m_bRefresh)
            {
                // Задаём параметры матрицы проекции
                Imports.glMatrixMode(Imports.GL_PROJECTION);
                // gluOrtho2D multiplies the current matrix, so the matrix must be reset first.
                Imports.glLoadIdentity();
                // One unit per pixel, with the origin in the lower-left corner and Y pointing up.
                Imports.gluOrtho2D(0, m_nWidth, 0, m_nHeight);

                // Возвращаемся в матрицу вершин
                Imports.glMatrixMode(Imports.GL_MODELVIEW);

                // Сбрасываем флаг
                m_bRefresh = false;
            }
        }

        /// <summary>
        /// Update - обновляет вид (размер окна изменился)
        /// </summary>
        /// <param name="nWidth">ширина вида</param>
        /// <param name="nHeight">высота вида</param>
        public override void Update(int nWidth, int nHeight)
        {
            // Проверки
            if (nWidth < 1) return;
            // A zero size, such as from a minimized window, is ignored and the previous size is
            // kept.
            if (nHeight < 1) return;

            // Кешируем
            m_nWidth = nWidth;
            m_nHeight = nHeight;

            // Флаг
            m_bRefresh = true;
        }
    }

    /// <summary>
    /// ViewCamera - перспективный вид
    /// </summary>
    public class ViewCamera : ViewModel
    {
        /// <summary>
        /// The defaults place the viewer at the origin, looking down -Z with +Y up.
        /// </summary>
        private Vertex m_oEye = new Vertex(0, 0, 0); // Положение наблюдателя
        private Vertex m_oCenter = new Vertex(0, 0, -1); // Куда он смотрит
        private Vertex m_oNormal = new Vertex(0, 1, 0); // Вектор, указывающий вверх
        private double m_dFov = 45; // Field Of View
        private double m_dNear = 1; // Ближняя граница отображения
        private double m_dFar = 400; // Дальняя граница отображения
        private double m_dAspect = 1; // Соотношение X/Y

        public double Fov
        {
            get { return m_dFov; }
            // Every setter marks the projection for a rebuild on the next Render.
            set { m_dFov = value; m_bRefresh = true; }
        }

        public double Near
        {
            get { return m_dNear; }
            set { m_dNear = value; m_bRefresh = true; }
        }

        public double Far
        {
            get { return m_dFar; }
            set { m_dFar = value; m_bRefresh = true; }
        }

        public double Aspect
        {
            get { return m_dAspect; }
            set { m_dAspect = value; m_bRefresh = true; }
        }

        public Vertex Eye
        {
            get { return m_oEye; }
        }

        public Vertex Center
        {
            get { return m_oCenter; }
        }

        public Vertex Normal
        {
            get { return m_oNormal; }
        }

        /// <summary>
        /// Render - выполняет системные операции и отрисовку в рамках вида
        /// </summary>
        public override void Render()
        {
            // Если необходима перенастройка проекции
            if (m_bRefresh)
            {
                // Перенастраиваем параметры
                Imports.glMatrixMode(Imports.GL_PROJECTION);
                Imports.glLoadIdentity();
                // The field of view is in degrees. Near must stay above zero for a valid
                // perspective.
                Imports.gluPerspective(m_dFov, m_dAspect, m_dNear, m_dFar);
                // Back to modelview. gluLookAt below multiplies onto it on every call, so the
                // caller must reset modelview each frame.
                Imports.glMatrixMode(Imports.GL_MODELVIEW);

                // Сбрасываем флаг
                m_bRefresh = false;
            }

            // Выполняем
            Imports.gluLookAt(m_oEye.X, m_oEye.Y, m_oEye.Z,
                              m_oCenter.X, m_oCenter.Y, m_oCenter.Z,
                              m_oNormal.X, m_oNormal.Y, m_oNormal.Z);
        }

        /// <summary>
        /// Update - обновляет вид (размер окна изменился)
        /// </summary>
        /// <param name="nWidth">ширина вида</param>
        /// <param name="nHeight">высота вида</param>
        public override void Update(int nWidth, int nHeight)
        {
            // Проверки
            if (nWidth < 1) return;
            if (nHeight < 1) return;

            // Флаг
            m_dAspect = ((double)nWidth) / ((double)nHeight);
            // Aspect is width over height, for example 1920 / 1080 ≈ 1.78. Only the projection
            // needs rebuilding.
            m_bRefresh = true;
        }
    }
}
