/*
 * Pops a "Miss" label: Update grows its scale from 1 and returns it to the pool after about 0.1
 * seconds, and both pool hooks reset the scale to 1 for the next use.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissTextController : ManagedGameObject {
	RectTransform m_rectTransform = null;
	Text m_text = null;
	Transform m_transform = null;
	float m_duringTime = 0f;

	void Awake() {
		m_transform = transform;
		m_rectTransform = GetComponent<RectTransform> ();
		m_text = GetComponent<Text> ();
	}

	void Update() {
		m_duringTime += Time.smoothDeltaTime;
		// Scale is 1 plus 10 times the elapsed time, so the label is 1.5x at 0.05s and nearly 2x
		// just before it is released.
		m_transform.localScale = ( Vector2.one * ( 1f + m_duringTime * 10f ) );
		if(m_duringTime > 0.1f) {
			// The timer is cleared before release so a reused instance starts growing from zero.
			m_duringTime = 0f;
			ObjectPoolManager.Destroy<MissTextController>(this);
		}
	}

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
		m_transform.localScale = Vector2.one;
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
		m_transform.localScale = Vector2.one;
	}

	public void SetMissText(string str = "Miss") {
		m_text.text = str;
	}
}
