/*
 * Sets the z rotations of two claws in mirror image: the left by minus the angle, the right by
 * plus it. OpenUp and Close return coroutines that do nothing until run; once run, they ease from
 * the current angle to 40 or 0 over 0.2 s. CloseToPenguin jumps straight to 10.
 */
using UnityEngine;
using System.Collections;

public class Crane : MonoBehaviour {
	[SerializeField] private Transform leftClaw;
	[SerializeField] private Transform rightClaw;

	const float shutAngle = 0;
	const float gripAngle = 10;
	const float openAngle = 40;
	const float turnTime = 0.2f;
	float angle = gripAngle;

	public IEnumerator OpenUp() {
		return Turn(openAngle);
	}

	public IEnumerator Close() {
		return Turn(shutAngle);
	}

	public void CloseToPenguin() {
		SetAngle(gripAngle);
	}

	IEnumerator Turn(float targetAngle) {
		float fromAngle = angle;
		for (float t = 0; t < turnTime; t += Time.deltaTime) {
			SetAngle(Mathf.Lerp(fromAngle, targetAngle, t / turnTime));
			yield return null;
		}
		SetAngle(targetAngle);
	}

	void SetAngle(float newAngle) {
		angle = newAngle;
		leftClaw.localRotation = Quaternion.Euler(new Vector3(0, 0, -angle));
		rightClaw.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
	}
}
