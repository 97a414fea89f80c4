/*
 * Runs the Credits scene and checks its typed text and cursor, the Q key, the camera's move along
 * z and the dancers that follow the music's spectrum. Shown reads the text after "TextMesh Text: "
 * in the show output.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CreditsTests {
	static string Shown { get { return Regex.Match(Play.Then("show"), "TextMesh Text: (.*)").Groups[1].Value; } }
	static TextMesh Text { get { return GameObject.Find("Text").GetComponent<TextMesh>(); } }
	static AudioSource Keyboard { get { return GameObject.Find("Typing").audio; } }

	[Fact]
	public void LinesAreTypedBehindACursorThenRestInTheirColourWhileItBlinks() {
		Play.Run("Credits", "wait 0.5");
		// Half a second in, the line is a C, at most three more letters of Credits, then the
		// cursor.
		Assert.Matches("^Cr?e?d?_$", Shown);
		Assert.Equal(Color.red, Text.color);
		Assert.True(Keyboard.isPlaying);
		Play.Then("wait 0.5");
		Assert.StartsWith("Credits", Shown);
		Assert.False(Keyboard.isPlaying);
		// Over 30 frames the finished line shows both with and without the cursor.
		string[] rest = Enumerable.Range(0, 30).Select(i => { Play.Then("wait 0.02"); return Shown; }).ToArray();
		Assert.Contains("Credits", rest);
		Assert.Contains("Credits_", rest);
		Play.Then("wait 1.5");
		Assert.StartsWith("Snake", Shown);
		Assert.Equal(Color.white, Text.color);
	}

	[Fact]
	public void QGoesToTheMenu() {
		Assert.Contains("Loaded level Menu", Play.Run("Credits", "press Q", "wait 0.02"));
	}

	[Fact]
	public void TheCameraMovesAlongZAtItsSpeed() {
		Play.Run("Credits", "wait 10");
		Assert.InRange(GameObject.Find("Main Camera").transform.position.z, -9.01f, -8.99f);
	}

	[Fact]
	public void DancersRideTheMusicsSpectrumAndStayStillInSilence() {
		Play.Run("Credits", "wait 0.1");
		GameObject[] dancers = Engine.objects.Where(g => g.name == "Dancer").ToArray();
		Assert.All(dancers, d => Assert.Equal(-2, d.transform.position.y));
		// A tone at spectrum bin 1: 44100 / 256 Hz.
		Camera.main.audio.clip = new AudioClip(Enumerable.Range(0, 44100).Select(i => (float)Math.Sin(2 * Math.PI * i / 256)).ToArray(), 44100);
		// Two frames after the tone starts, the first dancer is above -1.5 and the second below
		// -2.5.
		Play.Then("wait 0.04");
		Assert.True(dancers[0].transform.position.y > -1.5f);
		Assert.True(dancers[1].transform.position.y < -2.5f);
	}
}
