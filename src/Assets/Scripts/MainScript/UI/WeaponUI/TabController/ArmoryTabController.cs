/*
 * Drives one armory tab for a single weapon type. Initialize builds one scroll item per weapon
 * from WeaponManager. It stacks the items by prefab height, remembers where the equipped weapon
 * sits, and adds a detail button to heavy grade-1 weapons. Update then shows only the items near
 * the current scroll offset. ChangeWeaponWithSlot refreshes the tab button's image, level, grade
 * and displayed damage. InitSelectedWeaponItem and InitScrollBeginPos together highlight the
 * equipped weapon and scroll to it. Most methods iterate weaponItems, so Initialize must be called
 * before them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryTabController : ManagedGradeStar
{
    public GameObject m_scrollViewContent;
    public GameObject m_scrollBar;
    public GameObject m_newIcon;
    public GameObject m_DetailIcon;

    public Image m_tabWeaponImg;
    public Image m_tabWeaponSlot;
    public Image m_selectedImg;
    public Image m_selectedTabImg;

    public Text m_weaponLevel;
    public Text m_comment;

    public Color[] m_commentColor;

    public int m_weaponType;

    private ArmoryScrollviewItem m_weaponItemPrefab;
    /// <summary>
    /// This is the scroll index of the equipped or last clicked item. InitScrollBeginPos scrolls to
    /// it.
    /// </summary>
    private int m_beginIndex = 0;
    /// <summary>
    /// The height of one item is used both to lay out the items and to turn the content offset into
    /// an item index.
    /// </summary>
    private float m_prefabHeight;
    private int m_newIconCount = 0; // for weapon item noti icon
    private int m_upgradeIconCount = 0;

    private Transform m_scrollBarTransform;
    public System.Collections.Generic.List<ArmoryScrollviewItem> weaponItems { get; private set; } = null;
    public float tabWeaponDamage { get; private set; } = 0;

    public UEventInt OnClickDetailIcon { get; set; }

    private void Awake()
    {
    }

    private void Update()
    {
        // m_scrollBarTransform is set only at the end of Initialize, so Update does nothing until
        // the list exists.
        if (m_scrollBarTransform == null) return;

        // Dividing the content's local y by the item height gives the index at the top of the
        // view. For example, with a height of 130, y = 650 gives 5, so items 0 to 9 stay active
        // and the rest are disabled.
        var currentPosition = m_scrollBarTransform.localPosition.y / m_prefabHeight;
        foreach (var item in weaponItems)
        {
            if (currentPosition - 5f <= item.scrollItemIndex && item.scrollItemIndex < currentPosition + 5f)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public void Initialize()
    {
        OnClickDetailIcon = new UEventInt();

        var index = 0;
        var endIndex = Singleton<WeaponManager>.instance.GetWeaponInfo(m_weaponType).Count;

        m_weaponItemPrefab = ResourceManager.GetPrefabInCommon<ArmoryScrollviewItem>();
        weaponItems = new System.Collections.Generic.List<ArmoryScrollviewItem>();

        m_prefabHeight = m_weaponItemPrefab.GetComponent<RectTransform>().rect.height;
        // The width is fixed at 580, and the height fits all items. For example, 12 weapons at 130
        // each give 1560.
        m_scrollViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(580, endIndex * m_prefabHeight);

        var contentTransform = m_scrollViewContent.transform;
        foreach (var weaponInfo in Singleton<WeaponManager>.instance.GetWeaponInfo(m_weaponType))
        {
            var _weaponItem = ObjectPoolManager.Instantiate<ArmoryScrollviewItem>(m_weaponItemPrefab, contentTransform);
            _weaponItem.transform.localPosition = new Vector3(285.0f, -65.0f, 0.0f);
            var itemTransform = _weaponItem.transform;

            // The first item sits at (285, -65), and each later item moves down one height per
            // index. With a height of 130, index 3 lands at y = -455.
            itemTransform.localPosition += Vector3.down * m_prefabHeight * index;
            _weaponItem.scrollItemIndex = index;
            _weaponItem.SetWeaponType(m_weaponType);
            _weaponItem.SetWeaponInfo(weaponInfo.Value);
            _weaponItem.onSelectWeapon.AddListener(SelectWeaponItem);

            // This records the equipped weapon's position so the initial scroll can start there.
            if (_weaponItem.weaponItemInfo.m_index == Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_weaponType))
            {
                m_beginIndex = index;
            }

            if (_weaponItem.weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_HEAVY &&
                _weaponItem.weaponItemInfo.m_grade == 1)
            {
                // Only heavy grade-1 weapons get a detail button.
                var detailIcon = Instantiate(m_DetailIcon, _weaponItem.transform.position, _weaponItem.transform.rotation, _weaponItem.transform);
                detailIcon.transform.localPosition = new Vector2(-180, -30);
                // _weaponItem is declared inside the loop body, so each button's closure keeps its
                // own item.
                detailIcon.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowDetailPopUp(_weaponItem.weaponItemInfo.m_index);
                });
            }

            weaponItems.Add(_weaponItem);

            index++;
        }

        CheckNewIcon();
        CheckUpgradeIcon();

        // Assigning this last is what lets Update start managing item visibility.
        m_scrollBarTransform = m_scrollViewContent.transform;
    }

    private void ShowDetailPopUp(int weaponIndex)
    {
        // The event is created in Initialize, so a click before that does nothing.
        OnClickDetailIcon?.Invoke(weaponIndex);
    }

    public int GetNewIconCount() { return m_newIconCount; }

    public int GetUpgradeIconCount() { return m_upgradeIconCount; }

    public void HideScroller()
    {
        m_scrollViewContent.SetActive(false);
        m_scrollViewContent.GetComponent<CanvasGroup>().alpha = 0;

        m_comment.color = m_commentColor[TextColorActivity.FALSE]; // 비활성화 아이템 색상 = (옅은)회색
        m_selectedImg.SetEnable(false); // 장착엔블럭 이미지 숨김
        m_selectedTabImg.SetEnable(false); // 장착탭 이미지 숨김
        m_scrollBar.GetComponent<Image>().color = new Color32(255, 255, 255, 0); // 수직 스크롤바 숨김
    }

    public void ShowScroller()
    {
        m_scrollViewContent.SetActive(true);
        m_scrollViewContent.GetComponent<CanvasGroup>().alpha = 1;

        m_comment.color = m_commentColor[TextColorActivity.TRUE]; // 활성화 아이템 색상 = 흰색
        m_selectedImg.SetEnable(true); // 장착엔블럭 이미지 표시
        m_selectedTabImg.SetEnable(true); // 장착탭 이미지 표시
        m_scrollBar.GetComponent<Image>().color = new Color32(255, 255, 255, 255); // 수직 스크롤바 표시
    }

    /// <summary>
    /// 탭 버튼에 무기 이미지 변경
    /// </summary>
    /// <param name="weaponInfo"></param>
    public void ChangeWeaponWithSlot(WeaponProperties weaponInfo)
    {
        m_tabWeaponImg.sprite = Singleton<WeaponManager>.instance.GetWeaponImage(weaponInfo.m_weaponType, weaponInfo.m_index);
        m_tabWeaponSlot.sprite = Singleton<WeaponManager>.instance.GetWeaponSetSlotImage(weaponInfo.m_setIndex);

        // 무기 레벨, 등급별 계급장 표시
        var currWeaponLevel = Singleton<PlayerManager>.instance.GetPlayerWeaponLevel(weaponInfo.m_weaponType, weaponInfo.m_index);
        // A clamp whose max is the level itself only raises values below 1: level 0 shows Lv.1,
        // and level 7 shows Lv.7.
        m_weaponLevel.text = $"Lv.{Mathf.Clamp(Singleton<PlayerManager>.instance.GetPlayerWeaponLevel(weaponInfo.m_weaponType, weaponInfo.m_index), 1, currWeaponLevel)}";
        InternalShowWeaponGrade(weaponInfo.m_grade);

        // calculated weapon damage and assign it to tabWeaponDamage variable
        tabWeaponDamage = weaponInfo.m_damage + weaponInfo.m_increaseDamage * (Mathf.Clamp(currWeaponLevel, 1, currWeaponLevel) - 1);

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff() && weaponInfo.m_buffIndex == Constants.BUFF_DAMAGE)
        {
            // With a damage buff of 0.25, 16 becomes 16 + ceil(4) = 20.
            tabWeaponDamage += Mathf.Ceil(tabWeaponDamage * weaponInfo.m_buffPercent);
        }

        //메가톤 버프 사용시 데미지 증가
        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff() && weaponInfo.m_buffIndex == Constants.BUFF_AMMOCOUNT)
            tabWeaponDamage *= Mathf.Ceil(weaponInfo.m_ammoCount * weaponInfo.m_buffPercent);
        else
            tabWeaponDamage *= weaponInfo.m_ammoCount;
    }

    /// <summary>
    /// switch between not selected to selected weapon items in scroll view when player open armory popup
    /// </summary>
    public void InitSelectedWeaponItem()
    {
        // This returns quietly if Initialize has not built the list yet.
        if (weaponItems == null) return;

        foreach (var item in weaponItems)
        {
            // The equipped weapon is selected and every other item is cleared, and its scroll
            // index becomes the start position.
            if (item.weaponItemInfo.m_index == Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_weaponType))
            {
                m_beginIndex = item.scrollItemIndex;
                item.WeaponSelect();
            }
            else
            {
                item.ClearWeaponSelect();
            }
        }
    }

    /// <summary>
    /// check Weapon item show or hide
    /// </summary>
    public void CheckVisibleScrollItem()
    {
        foreach (var item in weaponItems)
        {
            // This uses a fixed window, the same one Update uses at scroll offset 0, so only items
            // 0 to 4 are shown.
            if (-5 <= item.scrollItemIndex
                && item.scrollItemIndex < 5)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// reset the position of scroll bar when active armory scroll view every time.
    /// </summary>
    public void InitScrollBeginPos()
    {
        // The content moves up so the start item is at the top. For example, index 6 with a height
        // of 130 gives y = 780, which Update reads back as 6 and so activates items 1 to 10.
        m_scrollViewContent.transform.localPosition = Vector3.up * (m_prefabHeight * m_beginIndex);
    }

    /// <summary>
    /// count weapon items showing the new icon
    /// </summary>
    public void CheckNewIcon()
    {
        // The counter is reset before recounting, and the tab's new icon is shown if any item
        // still has one.
        m_newIconCount = 0;
        foreach (var item in weaponItems)
        {
            if (item.newIcon == true)
            {
                m_newIconCount++;
            }
        }

        if (m_newIconCount > 0)
        {
            m_newIcon.SetActive(true);

        }
        else
        {
            m_newIcon.SetActive(false);
        }
    }

    /// <summary>
    /// check whether weapon item is upgradable or not
    /// </summary>
    public void CheckUpgradeIcon()
    {
        m_upgradeIconCount = 0;
        foreach (var item in weaponItems)
        {
            // Only items whose index matches the equipped weapon are counted, so other upgradable
            // weapons do not affect this count.
            if (item.weaponItemInfo.m_index == Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_weaponType))
            {
                if (item.GetUpgradeIcon())
                    m_upgradeIconCount++;
            }
        }
    }

    /// <summary>
    /// clear new icon
    /// </summary>
    public void ClearWeaponItemNewIcon()
    {
        foreach (var item in weaponItems)
        {
            item.ClearNewIcon();
        }
    }

    /// <summary>
    /// callback for when player pressed weapon item.
    /// </summary>
    /// <param name="obj"></param>
    private void SelectWeaponItem(GameObject obj)
    {
        // Every item's selection is cleared, the clicked one included, and then the icon counts
        // are recomputed.
        m_beginIndex = obj.GetComponent<ArmoryScrollviewItem>().scrollItemIndex;
        foreach (var item in weaponItems)
        {
            item.ClearWeaponSelect();
        }

        CheckNewIcon();
        CheckUpgradeIcon();
    }
}
