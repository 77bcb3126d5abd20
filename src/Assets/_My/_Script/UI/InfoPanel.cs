/*
 * Shows a reusable message panel with one or two buttons. Each Display overload sets the text,
 * clears old button listeners and picks which buttons are visible. It then wires the caller's
 * callbacks, adds a closing handler and shows the panel. m_panelCount numbers each Display call,
 * and a button hides the panel only if no later Display has happened since. Hide resets the
 * counter and hides the panel at once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class InfoPanel : ManagedGameObject {
	public Text m_infoText = null;
	public Button m_singleButton = null;
	public Button m_doubleLeftButton = null;
	public Button m_doubleRightButton = null;

	/// <summary>
	/// Incremented by each Display; every closing handler keeps the number of its own call and
	/// compares it against this field.
	/// </summary>
	int m_panelCount = 0;

	public void SetTextAlignment(TextAnchor alignment) {
		m_infoText.alignment = alignment;
	}

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
		m_panelCount = 0;
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	public void Display(Font font, int textSize, string info, Action buttonClbk) {
		// Captured by the closing handlers below. The caller's callback runs before the closing
		// handler, so if that callback calls Display again, the count has moved on and the handler
		// leaves the new panel shown.
		int panel = ++m_panelCount;
		// 중점 정렬
		m_infoText.alignment = TextAnchor.MiddleCenter;

		m_infoText.font = font;
		m_infoText.fontSize = textSize;
		m_infoText.text = info;

		// Listeners are cleared first because the same buttons are reused; otherwise callbacks
		// from earlier calls would fire as well.
		m_singleButton.onClick.RemoveAllListeners ();
		m_doubleLeftButton.onClick.RemoveAllListeners ();
		m_doubleRightButton.onClick.RemoveAllListeners ();

		m_singleButton.gameObject.SetActive (true);
		m_doubleLeftButton.gameObject.SetActive (false);
		m_doubleRightButton.gameObject.SetActive (false);
		// The left button's label is reset here because the string overload overwrites it.
		m_doubleLeftButton.GetComponentInChildren<Text>().text = "no";

		if (buttonClbk != null) {
			m_singleButton.onClick.AddListener (() => buttonClbk ());
		}
		m_singleButton.onClick.AddListener (() => {
			SoundManager.PlayEffectBtnTouch ();
			if(m_panelCount == panel) {
				gameObject.SetActive (false);
			}
		});

		gameObject.SetActive (true);
	}

	/// <summary>
	/// Two-button form: the left button runs buttonClbk, the right runs buttonClbk2, and either one
	/// plays the touch sound and closes the panel.
	/// </summary>
	public void Display(Font font, int textSize, string info, Action buttonClbk, Action buttonClbk2) {
		int panel = ++m_panelCount;
		// 중점 정렬
		m_infoText.alignment = TextAnchor.MiddleCenter;

		m_infoText.font = font;
		m_infoText.fontSize = textSize;
		m_infoText.text = info;

		m_singleButton.onClick.RemoveAllListeners ();
		m_doubleLeftButton.onClick.RemoveAllListeners ();
		m_doubleRightButton.onClick.RemoveAllListeners ();

		m_singleButton.gameObject.SetActive(false);
		m_doubleLeftButton.gameObject.SetActive (true);
		m_doubleRightButton.gameObject.SetActive (true);
		m_doubleLeftButton.GetComponentInChildren<Text>().text = "no";

		if( buttonClbk != null )
			m_doubleLeftButton.onClick.AddListener(() => buttonClbk ());
		if (buttonClbk2 != null)
			m_doubleRightButton.onClick.AddListener (() => buttonClbk2 ());
		
		m_doubleLeftButton.onClick.AddListener(() => {SoundManager.PlayEffectBtnTouch(); if(m_panelCount == panel) { gameObject.SetActive (false); }});
		m_doubleRightButton.onClick.AddListener(() => {SoundManager.PlayEffectBtnTouch();  if(m_panelCount == panel) { gameObject.SetActive (false);}});
		
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Two-button form with a custom left label; only the right button runs buttonClbk, and the
	/// left button just plays the sound and closes.
	/// </summary>
	public void Display(Font font, int textSize, string info, Action buttonClbk, string buttonText) {
		int panel = ++m_panelCount;
		// 중점 정렬
		m_infoText.alignment = TextAnchor.MiddleCenter;

		m_infoText.font = font;
		m_infoText.fontSize = textSize;
		m_infoText.text = info;

		m_singleButton.onClick.RemoveAllListeners ();
		m_doubleLeftButton.onClick.RemoveAllListeners ();
		m_doubleRightButton.onClick.RemoveAllListeners ();

		m_singleButton.gameObject.SetActive(false);
		m_doubleLeftButton.gameObject.SetActive (true);
		m_doubleRightButton.gameObject.SetActive (true);
		m_doubleLeftButton.GetComponentInChildren<Text>().text = buttonText;

		if( buttonClbk != null )
			m_doubleRightButton.onClick.AddListener(() => buttonClbk ());
		
		m_doubleLeftButton.onClick.AddListener(() => {SoundManager.PlayEffectBtnTouch(); if(m_panelCount == panel) { gameObject.SetActive (false); }});
		m_doubleRightButton.onClick.AddListener(() => {SoundManager.PlayEffectBtnTouch();  if(m_panelCount == panel) { gameObject.SetActive (false);}});
		
		gameObject.SetActive (true);
	}

	public void Hide() {
		SoundManager.PlayEffectBtnTouch ();
		// Hide plays the touch sound and hides the panel whatever number is pending; the next
		// Display call is then numbered 1.
		m_panelCount = 0;
		if(m_panelCount < 1) {
			gameObject.SetActive (false);
		}
	}
}
