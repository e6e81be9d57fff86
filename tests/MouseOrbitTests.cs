/*
 * Checks that one engine step puts the camera the set distance from the target and facing it, and
 * that holding the vertical mouse axis stops pitch at the upper limit.
 */
using UnityEngine;
using Xunit;

public class MouseOrbitTests : World
{
	[Fact]
	public void OrbitsTargetAtDistanceAndClampsVerticalAngle()
	{
		var target = new GameObject("Target");
		target.transform.position = new Vector3(1, 2, 3);
		var orbit = new GameObject("Camera").AddComponent<MouseOrbit>();
		orbit.target = target.transform;
		orbit.distance = 5;
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", -1);
		Frames(1);

		Vector3 offset = orbit.transform.position - target.transform.position;
		Assert.Equal(5, offset.magnitude, 3);
		// In the camera's own frame, a z of -5 puts the camera 5 units behind the target along its
		// forward axis.
		Assert.Equal(-5, (Quaternion.Inverse(orbit.transform.rotation) * offset).z, 3);

		Frames(50);
		Assert.Equal(orbit.yMaxLimit, orbit.transform.eulerAngles.x, 2);
	}
}
