/*
 * Relays five UI button callbacks to UEvent fields assigned in the inspector: three for the weapon
 * slots and two for the special weapons. Each relay does nothing when its event is unassigned, so
 * a button with no listeners wired in the scene is harmless.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerButton : MonoBehaviour
{
	public UEvent m_onLeftWeaponButton;
	public UEvent m_onMiddleWeaponButton;
	public UEvent m_onRightWeaponButton;
	public UEvent m_onSpecialWeapon1ButtonClick;
	public UEvent m_onSpecialWeapon2ButtonClick;

	public void OnLeftWeaponButton(){
		if(m_onLeftWeaponButton != null){
			m_onLeftWeaponButton.Invoke ();
		}
	}

	public void OnMiddleWeaponButton(){
		if(m_onMiddleWeaponButton != null){
			m_onMiddleWeaponButton.Invoke ();
		}
	}

	public void OnRightWeaponButton(){
		if(m_onRightWeaponButton != null){
			m_onRightWeaponButton.Invoke ();
		}
	}

	public void OnSpecialWeapon1ButtonClick(){
		if (m_onSpecialWeapon1ButtonClick != null) {
			m_onSpecialWeapon1ButtonClick.Invoke ();
		}
	}

	public void OnSpecialWeapon2ButtonClick(){
		if (m_onSpecialWeapon2ButtonClick != null) {
			m_onSpecialWeapon2ButtonClick.Invoke ();
		}
	}
}
