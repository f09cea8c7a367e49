/*
 * Drives the orbit camera with scripted touch, wait and scroll commands and reads its pose back
 * from the text of each show. Angles and Distance pull the camera's euler angles and the control
 * rig's distance out of that text. Moves builds one-finger drag scripts, and two tests call
 * SmoothLookAt directly instead of running a mission.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	/// <summary>
	/// Takes the text after " angles " in the "camera Main Camera" entry and stops at " fov", so
	/// the result reads like "angles (0, 359.7, 0)".
	/// </summary>
	static string Angles(string show) { return show.Substring(show.IndexOf(" angles ", show.IndexOf("camera Main Camera"))).Split(" fov")[0].Trim(); }

	/// <summary>
	/// Distance of the "First Person Controls" position from (100, -12, -40), the point the zoom
	/// limits are measured from.
	/// </summary>
	static float Distance(string show)
	{
		float[] rig = Game.At(show, "First Person Controls");
		return new UnityEngine.Vector3(rig[0] - 100, rig[1] + 12, rig[2] + 40).magnitude;
	}

	/// <summary>
	/// A drag that starts at (600, 360), then moves the finger to y first, second, first and so on,
	/// one frame per step, before releasing it and showing. Moves("0", "1", 12) gives twelve such
	/// steps.
	/// </summary>
	static string Moves(string first, string second, int times)
	{
		string moves = "touch 0 600 360; wait 1; ";
		for (int i = 0; i < times; i++)
			moves += "touch 0 600 " + (i % 2 == 0 ? first : second) + "; wait 1; ";
		return moves + "release 0; wait 1; show; ";
	}

	[Fact]
	public void OrbitDriftsTurnsWithSwipesAndKeepsTurningThatWay()
	{
		string[] shows = Game.Shows(new Game().Mission("show; wait 100; show; touch 0 600 360; wait 1; touch 0 780 360; wait 1; release 0; show; wait 10; show; "
			+ "touch 0 600 360; wait 1; touch 0 420 360; wait 1; release 0; show; wait 10; show"));
		Assert.Equal("angles (0, 359.7, 0)", Angles(shows[1]));
		Assert.Equal("angles (0, 329.7, 0)", Angles(shows[2]));
		Assert.Equal("angles (0, 332.1, 0)", Angles(shows[3]));
		Assert.Equal("angles (0, 339.1, 0)", Angles(shows[4]));
		Assert.Equal("angles (0, 337.1, 0)", Angles(shows[5]));
		Assert.Equal("angles (0, 330.1, 0)", Angles(shows[6]));
	}

	[Fact]
	public void TiltStaysWithinLimitsAndZoomWithinTenToFifteen()
	{
		// The first run drags until the tilt reaches one limit and the second until it reaches the
		// other: 320 is -40 written as an euler angle. The two-finger spread zooms in to 10, and
		// the scroll of -10 zooms out to 15.
		string[] shows = Game.Shows(new Game().Mission(Moves("0", "1", 12) + Moves("720", "719", 31)
			+ "touch 0 500 360; touch 1 700 360; wait 1; touch 1 900 360; wait 1; release 1; release 0; wait 1; show; scroll -10; wait 1; show"));
		Assert.StartsWith("angles (320,", Angles(shows[1]));
		Assert.StartsWith("angles (80,", Angles(shows[2]));
		Assert.InRange(Distance(shows[3]), 9.99f, 10.01f);
		Assert.InRange(Distance(shows[4]), 14.99f, 15.01f);
	}

	[Fact]
	public void ClampAngleWrapsOnceBeforeClamping()
	{
		Assert.Equal(40, SmoothLookAt.ClampAngle(400, -40, 80));
		Assert.Equal(80, SmoothLookAt.ClampAngle(800, -40, 80));
		Assert.Equal(-40, SmoothLookAt.ClampAngle(-330, -40, 80));
		Assert.Equal(-40, SmoothLookAt.ClampAngle(-500, -40, 80));
	}

	[Fact]
	public void CalibrationAtStartMapsTheRestingReadingToMinusZ()
	{
		SmoothLookAt look = new GameObject("Main Camera").AddComponent<SmoothLookAt>();
		Assert.Equal(0, look.getAccelerometer(iPhoneInput.acceleration).magnitude);
		look.Start();
		UnityEngine.Vector3 reading = look.getAccelerometer(iPhoneInput.acceleration);
		Assert.Equal(new[] { 0f, 0f, -1f }, new[] { reading.x, reading.y, reading.z });
	}
}
