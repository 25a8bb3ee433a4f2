using System;
using System.Threading;
using MELSALIO.ScreenSavers.Fractals.Core;

namespace MELSALIO.ScreenSavers.Fractals.Async
{
    /// <summary>
    /// ZoomRenderer - класс, отвечающий за асинхронное определение координат для множества
    /// </summary>
    public class ZoomRenderer
    {
        /// <summary>
        /// AsyncStop - класс, отвечающий за синхронизацию (например при остановке пересчёта данных)
        /// </summary>
        public class AsyncStop
        {
            private string m_strName = ""; // Имя события
            /// <summary>
            /// A named, manual-reset event. Once set it stays signaled, so every later IsSignaled
            /// poll sees the stop.
            /// </summary>
            private System.Threading.EventWaitHandle m_oEvent; // Само событие
            
            /// <summary>
            /// Open - открывает существующее событие
            /// </summary>
            /// <param name="strEventName">имя события</param>
            /// <returns>false - не удалось открыть / создать событие</returns>
            public bool Open(string strEventName)
            {
                // Проверки
                if (strEventName == null || strEventName.Length < 1) return false;
            
                // Создаём
                m_strName = strEventName;
                try
                {
                    // Throws when no event of that name exists, and that case returns false.
                    m_oEvent = System.Threading.EventWaitHandle.OpenExisting(m_strName);
                    if (m_oEvent != null) return true;
                }
                catch
                {
                    m_oEvent = null;
                }

                // Провал
                return false;
            }

            /// <summary>
            /// Create - создаёт новое событие
            /// </summary>
            /// <param name="strEventName">имя события</param>
            /// <returns>false - не удалось создать / открыть событие</returns>
            public bool Create(string strEventName) {
                // Проверки
                if (strEventName == null || strEventName.Length < 1) return false;

                // Создаём
                m_strName = strEventName;
                try
                {
                    // Starts unsignaled. If an event with this name already exists, it is opened
                    // rather than created.
                    m_oEvent = new System.Threading.EventWaitHandle(false,
                                                                    System.Threading.EventResetMode.ManualReset,
                                                                    m_strName);
                    if (m_oEvent != null) return true;
                }
                catch
                {
                    m_oEvent = null;
                }

                // Провал
                return false;
            }

            /// <summary>
            /// OpenOrCreate - пробует открыть или создать событие
            /// </summary>
            /// <param name="strEventName">имя события</param>
            /// <returns>false - не удалось открыть / создать событие</returns>
            public bool OpenOrCreate(string strEventName) {
                // Открываем или создаём
                if (Open(strEventName)) return true;
                // Opening first lets the worker and Stop share one system event by name.
                return Create(strEventName);
            }

            /// <summary>
            /// IsSignaled - проверяет, не выставлено ли событие
            /// </summary>
            /// <returns>true - событие выставлено</returns>
            public bool IsSignaled()
            {
                // Проверки
                if (m_oEvent == null) return false;

                // Проверяем
                try
                {
                    // A zero timeout polls without blocking.
                    return m_oEvent.WaitOne(0, false);
                }
                catch
                {
                }

                // Провал
                return false;
            }

            /// <summary>
            /// Signal - выставляет событие
            /// </summary>
            /// <returns>выставлено ли событие</returns>
            public bool Signal()
            {
                // Проверки
                if (m_oEvent == null) return false;

                // Выставляем
                try
                {
                    return m_oEvent.Set();
                }
                catch
                {
                }

                // Провал
                return false;
            }
        }

        /// <summary>
        /// ThreadInfo - описание состояния потока
        /// </summary>
        public class ThreadInfo
        {
            private Renderer m_oRenderer; // Используемый рендерер
            private ZoomImages m_oImages; // Множество сгенерированных изображений
            /// <summary>
            /// The worker stops producing while the list holds this many images.
            /// </summary>
            private int m_nImagesCount = 4; // Количество созданных изображений
            private bool m_bThreadStop; // Окончилась ли работа потока
            private String m_strEventName = ""; // Имя события, которое нужно выставить чтобы остановитть процесс

            /// <summary>
            /// Renderer - рендерер
            /// </summary>
            public Renderer Renderer {
                get { return m_oRenderer; }
                set { m_oRenderer = value; }
            }

            /// <summary>
            /// Images - множество изображений
            /// </summary>
            public ZoomImages Images {
                get { return m_oImages; }
                set { m_oImages = value; }
            }

            /// <summary>
            /// ImagesCount - количество изображений
            /// </summary>
            public int ImagesCount {
                get { return m_nImagesCount; }
                set { m_nImagesCount = value; }
            }

            /// <summary>
            /// EventName - имя события останова
            /// </summary>
            public string EventName {
                get { return m_strEventName; }
                set { m_strEventName = value; }
            }

            /// <summary>
            /// ThreadStop - закончилась ли работа потока
            /// </summary>
            public bool ThreadStop {
                get { return m_bThreadStop; }
                set { m_bThreadStop = value; }
            }

            /// <summary>
            /// ThreadInfo - конструктор
            /// </summary>
            public ThreadInfo() {
                // A fresh name per ThreadInfo, so stopping one run never signals another.
                m_strEventName = System.Guid.NewGuid().ToString();
            }
        }

        private ThreadInfo m_oInfo = new ThreadInfo(); // Данные потока
        private AsyncStop m_oEventStop = new AsyncStop(); // Событие останова текущего потока

        /// <summary>
        /// Builds the next image at twice the zoom. Each source pixel from the central quarter
        /// (rows and columns nSize/4 up to 3*nSize/4) becomes a 2x2 result block. nSize must be
        /// even, or the last block writes past the end of the array.
        /// </summary>
        private static bool ThreadMethod_UpdateImage(Renderer oRenderer,
                                                     ZoomImage oImageSource,
                                                     ZoomImage oImageResult,
                                                     AsyncStop oEventStop)
        {
            // Размеры
            int nSize = oImageResult.DataImage.Width;

            // Шаги
            double fStep = oImageResult.DataRectangle.Height / nSize;
            // fStep is the width of one result pixel in fractal coordinates, and each step covers
            // two. For example, a Height of 2.0 on 256 pixels gives fStep 0.0078125 and fStepStep
            // 0.015625.
            double fStepStep = 2 * fStep;
            
            // Обходим массив одним потоком два внешних цикла
            int nSourceIndex;
            // Index of the source pixel at row nSize/4, column nSize/4. For example, nSize 256
            // gives 64 * 256 + 64 = 16448.
            int nSourceIndexStep = nSize / 4 * nSize + nSize / 4;
            int nX, nY, nTargetIndex;
            double fX, fY = oImageResult.DataRectangle.Top;
            // The outer counter nY walks result rows and steps fY. The inner counter nX walks
            // columns and steps fX.
            for (nY = 0; nY < nSize;) {

                // Проверка, что надо остановить
                if (oEventStop.IsSignaled()) {
                    // Polled once per pair of result rows, so a stop is noticed within one such
                    // pass.
                    return false;
                }

                // Обходим строку
                nSourceIndex = nSourceIndexStep;
                nTargetIndex = nY * nSize;
                fX = oImageResult.DataRectangle.Left;
                // Only blocks in the middle half of the result are checked, and the outer ring is
                // always filled with copies. A block is recomputed only when its source pixel
                // differs from one of its four neighbours. Neighbour reads stay inside the array
                // because source pixels come from the central quarter.
                for (nX = 0; nX < nSize;) {

                    // Данные в центре
                    int nSource = oImageSource.DataImage[nSourceIndex];

                    // Внутри центральной области сверяем точку с соседями
                    if ((nX >= nSize / 4) && (nY >= nSize / 4) && (nX <= 3 * nSize / 4) && (nY <= 3 * nSize / 4)) {
                        
                        // Проверяем центр с достаточной точностью
                        if ((nSource != oImageSource.DataImage[nSourceIndex - 1]) ||
                            (nSource != oImageSource.DataImage[nSourceIndex + 1]) ||
                            (nSource != oImageSource.DataImage[nSourceIndex - nSize]) ||
                            (nSource != oImageSource.DataImage[nSourceIndex + nSize])
                        ) {

                            // Вычисляем
                            oImageResult.DataImage[nTargetIndex] = oRenderer.Compute(fX, fY);
                            // Together with the line above, these fill the 2x2 block. +nSize in
                            // the index is the next row, which matches fY + fStep.
                            oImageResult.DataImage[nTargetIndex + 1] = oRenderer.Compute(fX + fStep, fY);
                            oImageResult.DataImage[nTargetIndex + nSize] = oRenderer.Compute(fX, fY + fStep);
                            oImageResult.DataImage[nTargetIndex + nSize + 1] = oRenderer.Compute(fX + fStep, fY + fStep);
                        }
                        else {
                            
                            // Дублируем
                            oImageResult.DataImage[nTargetIndex] = nSource;
                            oImageResult.DataImage[nTargetIndex + 1] = nSource;
                            oImageResult.DataImage[nTargetIndex + nSize] = nSource;
                            oImageResult.DataImage[nTargetIndex + nSize + 1] = nSource;
                        }
                    }
                    else {
                    
                        // Дублируем
                        oImageResult.DataImage[nTargetIndex] = nSource;
                        oImageResult.DataImage[nTargetIndex + 1] = nSource;
                        oImageResult.DataImage[nTargetIndex + nSize] = nSource;
                        oImageResult.DataImage[nTargetIndex + nSize + 1] = nSource;
                    }

                    // Шаг
                    nX += 2;
                    fX += fStepStep;
                    // The source moves one pixel for every two result pixels.
                    nSourceIndex++;
                    nTargetIndex += 2;
                }

                // Шаг
                nSourceIndexStep += nSize;
                // Across a result row nSourceIndex advanced only nSize/2, so the start of the next
                // source row is tracked separately in nSourceIndexStep.
                nY += 2;
                fY += fStepStep;
            }

            // Результат успешен
            return true;
        }

        /// <summary>
        /// Extends the chain by one image derived from the last one. It returns false when stopped,
        /// at the depth limit, or on any failed step, and that ends the worker loop.
        /// </summary>
        private static bool ThreadMethod_Build(ThreadInfo oInfo, AsyncStop oEventStop) {

            // Проверка, что надо остановить
            if (oEventStop.IsSignaled()) {
                return false;
            }

            // Создаём уменьшенную картинку на базе имеющейся
            ZoomImage oImageSource = null;
            // The list is locked, as the consumer takes images from it on its own thread.
            lock (oInfo.Images) oImageSource = oInfo.Images[oInfo.Images.Count - 1];

            int nSize = oImageSource.DataImage.Width;
            
            // Проверки
            if (oImageSource.DataImage == null) return false;
            if (!oImageSource.DataImage.IsValid) return false;
            
            // Новая позиция
            Position oDataPosition = oImageSource.DataPosition;
            oDataPosition.Size /= 2;
            // Zoom depth limit. For example, from a Size of 4 the 39th halving drops below it (4 /
            // 2^39 ≈ 7.3e-12).
            if (oDataPosition.Size < 0.00000000001) {
                return false;
            }

            // Новый прямоугольник
            Rectangle oDataRectangle = new Rectangle();
            if (!oDataPosition.ToRectangle(oDataRectangle)) {
                return false;
            }

            // Создаём изображение с данными
            Image oDataImage = new Image();
            // Same square size as the source.
            if (!oDataImage.Create(nSize, nSize)) {
                return false;
            }

            // Новое изображение
            ZoomImage oZoomImage = new ZoomImage();
            oZoomImage.DataImage = oDataImage;
            oZoomImage.DataPosition = oDataPosition;
            oZoomImage.DataRectangle = oDataRectangle;
            // A stopped update is discarded and nothing is added.
            if (!ThreadMethod_UpdateImage(oInfo.Renderer, oImageSource, oZoomImage, oEventStop)) {
                return false;
            }

            // Генерируем битмап
            System.Drawing.Bitmap oDataBitmap = null;
            if (!oDataImage.ToBitmap(ref oDataBitmap)) {
                return false;
            }

            // Добавляем
            oZoomImage.Bitmap = oDataBitmap;
            // Appended last, only when complete and with its Bitmap set.
            lock (oInfo.Images) oInfo.Images.Add(oZoomImage);

            // Успех
            return true;
        }

        /// <summary>
        /// Runs until the stop event is set, Build returns false or Build throws: tried again, it
        /// would only fail again.
        /// </summary>
        private static void ThreadMethod_Work(ThreadInfo oInfo)
        {
            // Асинхронная остановка
            AsyncStop oEventStop = new AsyncStop();
            oEventStop.OpenOrCreate(oInfo.EventName);

            // Бесконечный цикл
            while (true) {
                
                // Проверка, что надо остановить
                if (oEventStop.IsSignaled()) {
                    break;
                }
                
                // Изображений достаточно - ждём
                if (oInfo.Images.Count >= oInfo.ImagesCount) {
                    // The buffer is full, so this polls every 40 ms until images are taken out of
                    // the list.
                    Thread.Sleep(40);
                    continue;
                }

                // Добавляем по одной картинке
                try {
                    if (!ThreadMethod_Build(oInfo, oEventStop)) {
                        break;
                    }
                }
                catch {
                    break;
                }
            }
        }

        /// <summary>
        /// Thread entry. ThreadStop is set only when the work loop returns normally. A failed check
        /// or an exception leaves it false.
        /// </summary>
        private static void ThreadMethod(object oParam)
        {
            // Всё делаем осторожно
            try
            {
                // Проверки
                if (oParam == null) return;
                // Requires an exact type match, so a subclass of ThreadInfo is rejected.
                if (oParam.GetType() != typeof(ThreadInfo)) return;

                ThreadInfo oInfo = oParam as ThreadInfo;
                if (oInfo.Images == null) return;
                // Needs at least one seed image, because every new image is derived from the last
                // one.
                if (oInfo.Images.Count < 1) return;
                if (oInfo.Renderer == null) return;

                // Работаем с потоком
                ThreadMethod_Work(oInfo);

                // Прекращаем работать
                oInfo.ThreadStop = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Start - стартует процесс рендеринга
        /// </summary>
        public void Start(ThreadInfo oInfo)
        {
            // Останавливаем прошлую задачу
            Stop();

            // Стартуем
            m_oInfo = oInfo;
            // Cleared before the thread starts, so Stop treats this run as active.
            m_oInfo.ThreadStop = false;
            // Each run gets a new event, made before the worker starts: a Stop right after Start
            // then finds it, and the signal of an earlier run with the same info does not end this.
            m_oInfo.EventName = System.Guid.NewGuid().ToString();
            m_oEventStop.Create(m_oInfo.EventName);
            // The thread is not marked as background, so it keeps the process alive until its loop
            // ends.
            Thread worker = new Thread(new ParameterizedThreadStart(ThreadMethod));
            worker.Start(m_oInfo);
        }

        /// <summary>
        /// Stop - останавливает процесс рендеринга
        /// </summary>
        public void Stop()
        {
            // Проверки
            if (m_oInfo == null) return;
            // Stop only signals and does not wait for the thread. The worker notices at its next
            // poll.
            if (m_oInfo.ThreadStop) return;

            // Пробуем найти событие
            AsyncStop oEventStop = new AsyncStop();
            // Start made the event of the run, so Open finds it.
            if (oEventStop.Open(m_oInfo.EventName)) {
                oEventStop.Signal();
            }
        }
    }
}
