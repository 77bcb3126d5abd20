/*
 * An equipment slot that swaps its button sprite, skill icon and cost colour between an enabled
 * and a disabled look. The button's interactivity is switched separately through SetInteractable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentSlotController : SlotController
{
    public Button m_buttonImage;
    public Image m_skillImage;

    public Sprite m_enableButtonImage;
    public Sprite m_disableButtonImage;
    public Sprite m_enableSkillImage;
    public Sprite m_disableSkillImage;

    public Text m_cost;

    void Awake()
    {

    }

    public override void ChangeWeaponInfo(WeaponProperties weapon)
    {
        
    }

    public override void SetInteractable(bool flag)
    {
        m_buttonImage.interactable = flag;
    }

    public override void OnDisabled()
    {
        base.OnDisabled();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        base.OnRecycled(prefab);
    }

    public void ChangeEnableImage(bool enable)
    {
        // Changes appearance only and does not touch interactivity. Enabled tints the cost (178,
        // 255, 244); disabled tints it pure red. The button sprite is set on the Image component
        // on the button's object.
        if (enable)
        {
            m_cost.color = new Color32(178, 255, 244, 255);
            m_buttonImage.GetComponent<Image>().sprite = m_enableButtonImage;
            m_skillImage.sprite = m_enableSkillImage;
        }
        else
        {
            m_cost.color = new Color32(255, 0, 0, 255);
            m_buttonImage.GetComponent<Image>().sprite = m_disableButtonImage;
            m_skillImage.sprite = m_disableSkillImage;
        }
    }
}
