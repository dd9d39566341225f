/*
 * Tilts the object toward one of nine target orientations picked from the device accelerometer's x
 * and y, easing part of the way each frame.
 */
using UnityEngine;

public class Rotation_Movement : MonoBehaviour
{
    private void Update()
    {
		// Dead zone: with both axes within ±0.2 the target is a half turn about y. Readings of
		// exactly ±0.2 match no branch, so the rotation holds.
		if (Input.acceleration.x < 0.2 && Input.acceleration.x > -0.2 && Input.acceleration.y < 0.2 && Input.acceleration.y > -0.2) {
			// (0, 1, 0, 0) is a half turn about y. The other targets add ±0.2 to the x or z
			// component and are not unit length; Quaternion.Lerp normalises its result.
			Quaternion TargetRotation = new Quaternion(0f, 1f, 0f, 0f);

    		// A factor of 0.1 closes a tenth of the remaining gap each frame, so how fast it turns
    		// depends on frame rate.
    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x < -0.2 && Input.acceleration.y < 0.2 && Input.acceleration.y > -0.2) {
			Quaternion TargetRotation = new Quaternion(-0.2f, 1f, 0f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x > 0.2 && Input.acceleration.y < 0.2 && Input.acceleration.y > -0.2) {
			Quaternion TargetRotation = new Quaternion(0.2f, 1f, 0f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x < 0.2 && Input.acceleration.x > -0.2 && Input.acceleration.y > 0.2) {
			Quaternion TargetRotation = new Quaternion(0f, 1f, 0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x < 0.2 && Input.acceleration.x > -0.2 && Input.acceleration.y < -0.2) {
			Quaternion TargetRotation = new Quaternion(0f, 1f, -0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x < -0.2 && Input.acceleration.y > 0.2) {
			Quaternion TargetRotation = new Quaternion(-0.2f, 1f, 0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x > 0.2 && Input.acceleration.y > 0.2) {
			Quaternion TargetRotation = new Quaternion(0.2f, 1f, 0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x < -0.2 && Input.acceleration.y < -0.2) {
			Quaternion TargetRotation = new Quaternion(-0.2f, 1f, -0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}

		else if (Input.acceleration.x > 0.2 && Input.acceleration.y < -0.2) {
			Quaternion TargetRotation = new Quaternion(0.2f, 1f, -0.2f, 0f);

    		transform.rotation = Quaternion.Lerp (transform.rotation, TargetRotation, 0.1f);
		}
	}
}
