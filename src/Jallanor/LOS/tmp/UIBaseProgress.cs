#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 체력바
    /// </summary>
    public abstract class UIBaseProgress : ManagedGameObject
    {
        /// <summary>
        /// 체력바가 0 됬는지
        /// </summary>
        protected bool m_arrivedZero;
        /// <summary>
        /// 체력바가 Max인지
        /// </summary>
        protected bool m_arrivedFull;
        private float m_maxAmount;
        private float m_currAmount;
        /// <summary>
        /// 채움률
        /// </summary>
        private float m_fillValue;

        public float maxAmount
        {
            get
            {
                return m_maxAmount;
            }
            set
            {
                m_maxAmount = value;
                m_currAmount = value;
            }
        }
        public float currAmount
        {
            get
            {
                return m_currAmount;
            }
            set
            {
                m_currAmount = value;
                fillValue = m_currAmount / m_maxAmount;
            }
        }
        /// <summary>
        /// 채움율
        /// </summary>
        public float fillValue
        {
            get
            {
                return m_fillValue;
            }
            set
            {
                SetFillValue(value);
            }
        }

        /// <summary>
        ///  체력바 처음시작기 초기화
        /// </summary>
        public override void OnInitialize()
        {
            InitializeFlags();
        }
        /// <summary>
        ///  체력바 풀 상태에서 사용시 초기화
        /// </summary>
        public override void OnRecycled(ManagedGameObject prefab)
        {
            InitializeFlags();
        }
        /// <summary>
        /// 체력바 비활성화시 초기화
        /// </summary>
        public override void OnDisabled()
        {
            InitializeFlags();
        }

        public void InitializeFlags()
        {
            m_arrivedFull = false;
            m_arrivedZero = false;
        }

        public void ChangeAmount(float variation)
        {
            m_currAmount += variation;
            fillValue = m_currAmount / m_maxAmount;
        }

        private void SetFillValue(float value)
        {
            m_fillValue = value;
            if (m_fillValue <= 0)
            {
                m_fillValue = 0;
                m_currAmount = 0;
                if (!m_arrivedZero)
                {
                    m_arrivedZero = true;
                    OnArrivedZeroAmount();
                }
            }
            if (m_fillValue >= 1)
            {
                m_fillValue = 1;
                m_currAmount = m_maxAmount;
                if (!m_arrivedFull)
                {
                    m_arrivedFull = true;
                    OnArrivedFullAmount();
                }
            }
            else
            {
                m_arrivedFull = false;
            }

            OnChangedValue(m_fillValue);
        }

        /// <summary>
        /// 프로그래스바 Valuse바가 교체됬을시
        /// </summary>
        /// <param name="fillValue"></param>
        protected abstract void OnChangedValue(float fillValue);
        /// <summary>
        /// 0이 됬을시
        /// </summary>
        protected abstract void OnArrivedZeroAmount();
        /// <summary>
        /// Max가 됬을시
        /// </summary>
        protected abstract void OnArrivedFullAmount();

    }
#if IG_SERVER_VERSION
}
#endif
