/*
 * Shakes the camera transform with DOTween and snaps it back to a fixed rest point.
 * CameraShakeEffect plays a light shake and is skipped while any shake is running.
 * PlayerHitShakeEffect kills a running shake and always starts a stronger one. Both sequences put
 * the camera at the rest point when they start and again when they finish, and the shared
 * m_isCameraShake flag records whether a shake is active. OnInitialize must run first to cache the
 * transform and set the rest point.
 */
using UnityEngine;
using DG.Tweening;

public class GameCameraController : ManagedGameObject {
	Transform m_transform;
	Vector3 m_oldPosition;
	Sequence m_sequence;

	bool m_isCameraShake = false; 
	
	public override void OnDisabled () {

	}

	public override void OnInitialize () {
		m_transform = transform;
		// The rest point is half the application resolution with the camera's own z; e.g. a
		// 720x1280 size gives (360, 640, z).
		m_oldPosition = Constants.APPLICATION_RESOLUTION_SIZE / 2f;
		m_oldPosition.z = m_transform.position.z;
		m_isCameraShake = false;
	}

	public override void OnRecycled (ManagedGameObject prefab) {

	}

	public void CameraShakeEffect () {
		if (m_isCameraShake)
			return;

		Vector2 shakeDirection = new Vector2 (Random.Range (-1f, 1f), Random.Range (-1f, 1f)).normalized;

		m_sequence = DOTween.Sequence ()
			.OnStart (() => {
				m_transform.position = m_oldPosition;
				m_isCameraShake = true;
			})
			.Append (m_transform.DOMove (shakeDirection * 3f, 0.1f).SetRelative (true).SetLoops (2, LoopType.Yoyo).SetEase (Ease.OutQuad))
			.OnComplete (() => {
				m_transform.position = m_oldPosition;
				m_isCameraShake = false;
			});
	}

	public void PlayerHitShakeEffect () {
		if (m_isCameraShake) {
			// Kill(true) completes the running sequence, so its OnComplete puts the camera back at
			// rest before the new shake starts.
			m_sequence.Kill (true);
			m_isCameraShake = true;
		} else {
			m_isCameraShake = true;
		}

		Vector2 shakeDirection = new Vector2 (Random.Range (-1f, 1f), Random.Range (-1f, 1f)).normalized;
		Vector2 reverseDirection = new Vector2 (shakeDirection.x * -1f, shakeDirection.y * -1f);

		m_sequence = DOTween.Sequence ()
			.OnStart (() => {
				m_transform.position = m_oldPosition;
				m_isCameraShake = true;
			})
			.Append (m_transform.DOMove (shakeDirection * 13f, 0.06f).SetRelative (true).SetLoops (1, LoopType.Yoyo).SetEase (Ease.OutQuad))
			.Append (m_transform.DOMove (reverseDirection * 13f, 0.06f).SetRelative (true).SetLoops (1, LoopType.Yoyo).SetEase (Ease.OutQuad))
			.Append (m_transform.DOMove (shakeDirection * 13f, 0.06f).SetRelative (true).SetLoops (1, LoopType.Yoyo).SetEase (Ease.OutQuad))
			.OnComplete (() => {
				m_transform.position = m_oldPosition;
				m_isCameraShake = false;
			});
	}
}
