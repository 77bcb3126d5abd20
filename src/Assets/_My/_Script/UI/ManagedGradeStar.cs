using UnityEngine;
using UnityEngine.UI;

public class ManagedGradeStar : ManagedGameObject {
	public Sprite m_yellowStar;
	public Sprite m_greenStar;

	public Image[] m_starImg;

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	protected void InternalShowWeaponGrade(int startCount) {
		if (startCount == 1) {
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				false,  true,	false, 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 2) {
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				 true,  false,	true , 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 3) {
			bool[] bools = new bool[9] { 
				false,	false,	 true, 
				false,  true,	false, 
				 true,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 4) {
			bool[] bools = new bool[9] { 
				false,		 true,		false, 
				 true,  	false,		 true , 
				false,		 true,		false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 5) {
			bool[] bools = new bool[9] { 
				true	, false,	true, 
				false   , true,		false , 
				 true	, false,	true
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_yellowStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 6) {
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				false,  true,	false, 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 7) {
			bool[] bools = new bool[9] { 
				false,	false,	false, 
				 true,  false,	true , 
				false,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 8) {
			bool[] bools = new bool[9] { 
				false,	false,	 true, 
				false,  true,	false, 
				 true,	false,	false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 9) {
			bool[] bools = new bool[9] { 
				false,		 true,		false, 
				 true,  	false,		 true , 
				false,		 true,		false 
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;
				m_starImg [i].SetEnable (bools[i]);
			}
		} else if (startCount == 10) {
			bool[] bools = new bool[9] { 
				true	, false,	true, 
				false   , true,		false , 
				 true	, false,	true
			};
			for(int i=0; i<bools.Length; i++) {
				if (bools [i])
					m_starImg[i].sprite = m_greenStar;	
				m_starImg [i].SetEnable (bools[i]);
			}
		}
	}
}
