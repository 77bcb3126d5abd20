using UnityEngine;
using UnityEngine.UI;
#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    public abstract class SlotController : ManagedGradeStar
    {
        /// <summary>
        /// skill 가능위치인지
        /// </summary>
        public Image m_cooltime;
        private float m_maxAmount;
        private float m_currAmount;

        public abstract void ChangeWeaponInfo(WeaponProperties weapon);
        public abstract void SetInteractable(bool flag);

        public override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnRecycled(ManagedGameObject prefab)
        {
            base.OnRecycled(prefab);
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
        }

        /// <summary>
        /// 바에 사용할 게이지 계산을 위해 입력받는 사용가능허용량
        /// </summary>
        /// <param name="ammoCount">처음 허용된 사용가능 허용량</param>
        public void SetMaxAmmoCount(float ammoCount)
        {
            m_maxAmount = ammoCount;
            m_currAmount = m_maxAmount;
            m_cooltime.fillAmount = 0f;
        }
        /// <summary>
        /// 바에 사용할 게이지 계산을 위해 입력받는 현재 허용량
        /// </summary>
        /// <param name="ammoCount">변경될 사용가능 허용량</param>
        public void SetCurrentAmmoCount(float ammoCount)
        {
            m_currAmount = ammoCount;
            m_cooltime.fillAmount = 1 - (m_currAmount / m_maxAmount);
        }

        public void DisableImage()
        {
            if(m_cooltime.fillAmount == 0)
            {
                m_cooltime.fillAmount = 1;
            }
        }

        public void AbleImage()
        {
            if(m_cooltime.fillAmount == 1)
            {
                m_cooltime.fillAmount = 0;
            }
        }
    }

    public class WeaponSlotController : SlotController
    {
        /// <summary>
        /// Slot 이미지
        /// </summary>
        public Image m_weaponImg;
        /// <summary>
        /// Lock, None에 이용 이미지
        /// </summary>
        public Image m_weaponSlot;
        /// <summary>
        /// 선택했을경우 input에 들어감
        /// </summary>
        public Image m_selectedGreen;
        /// <summary>
        /// 무기속성 문제로 선택했을경우 input횟숫자 증가
        /// </summary>
        public Image m_selectedRed;
        /// <summary>
        /// 무기 레벨
        /// </summary>
        public Text m_level;
        /// <summary>
        /// 무기버튼
        /// </summary>
        public Button m_buttonImage;
        /// <summary>
        /// 무기 정보
        /// </summary>
        public WeaponProperties weaponInfo { get; set; }
        private Transform m_transform;
        private bool m_reloadFlag;

        private void Awake()
        {
            m_transform = base.transform;
        }

        public override void SetInteractable(bool flag)
        {
            m_buttonImage.interactable = flag;
        }

        /// <summary>
        /// 무기 데이터 적용
        /// </summary>
        /// <param name="weapon">변경시킬 무기 정보</param>
        public override void ChangeWeaponInfo(WeaponProperties weapon)
        {
            this.weaponInfo = weapon;
            m_weaponImg.sprite = Singleton<WeaponManager>.instance.GetWeaponImage(this.weaponInfo.m_weaponType, this.weaponInfo.m_index);
            m_weaponSlot.sprite = Singleton<WeaponManager>.instance.GetWeaponSetSlotImage(this.weaponInfo.m_setIndex);
            m_level.text = string.Format("Lv.{0}", Singleton<PlayerManager>.instance.GetPlayerWeaponLevel(this.weaponInfo.m_weaponType, this.weaponInfo.m_index));
            InternalShowWeaponGrade(weapon.m_grade);

            float ammoCount = weaponInfo.m_ammoCount;
            if (Singleton<WeaponManager>.instance.ActivateWeaponBuff() == true && this.weaponInfo.m_buffIndex == Constants.BUFF_AMMOCOUNT)
            {
                ammoCount = Mathf.Ceil(ammoCount * this.weaponInfo.m_buffPercent);
            }

            SetMaxAmmoCount(ammoCount);
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            m_reloadFlag = false;
        }

        public override void OnRecycled(ManagedGameObject prefab)
        {
            base.OnRecycled(prefab);
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
        }

        /// <summary>
        /// 버튼이 눌렸는지 확인
        /// </summary>
        /// <param name="isSelected">눌렸는지 Checked용</param>
        public void SetCheckedIsOn(bool isSelected)
        {
            m_selectedGreen.SetEnable(isSelected);
            m_selectedRed.SetEnable(isSelected);
        }

        /// <summary>
        /// 적용될 수 있는지 확인
        /// </summary>
        /// <param name="b">확인 시킬사항</param>
        public void SetPossible(bool b)
        {
            if (b)
            {
                m_selectedGreen.color = new Color32(255, 255, 255, 0);
                m_selectedRed.color = new Color32(255, 255, 255, 255);
                m_reloadFlag = true;
            }
            else
            {
                if (m_reloadFlag)
                {
                    DoneReload();
                    m_reloadFlag = !m_reloadFlag;
                }
                
                m_selectedGreen.color = new Color32(255, 255, 255, 255);
                m_selectedRed.color = new Color32(255, 255, 255, 0);
            }
        }

        public void DoneReload()
        {
            InternalUISkillParticle();
        }

        private void InternalUISkillParticle()
        {
            GameFXManager.RequestRechargedSkillFX(m_transform.position, m_transform);
        }
    }
#if IG_SERVER_VERSION
}
#endif
