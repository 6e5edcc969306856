/*
 * Checks that saved and slider-set volumes reach the audio mixer in decibels. A Settings.json
 * written before boot is applied shortly after it, and the Voice and Music sliders feed the mixer
 * directly.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AudioTests
{
	[Fact]
	public void VolumesReachTheMixerInDecibels()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		File.WriteAllText(Path.Combine(dir, "Settings.json"), "{ \"languageId\": 0, \"musicVolume\": 0.1, \"voiceVolume\": 1, \"resolutionId\": 2, \"display\": 1, \"quality\": 0, \"help\": 1 }");
		TestLevel.Boot(GameState.MAINMENU);
		// The saved volumes are applied in a frame a moment after the boot.
		float master = 0f, voice = 1f;
		// The single & runs both GetFloat calls on every pass, so both out values are fresh. The
		// loop ends once the mixer reports both, or after 200 frames.
		for (int i = 0; i < 200 && !(R.get.audio.mixer.GetFloat("MasterVolume", out master) & R.get.audio.mixer.GetFloat("VoiceVolume", out voice)); i++)
		{
			Engine.Step(1f / 30f);
			Thread.Sleep(10);
		}
		Assert.Equal(-20f, master, 3);
		Assert.Equal(0f, voice, 3);

		GameObject.Find("UI/SettingsMenu/VerticalListSettings/Voice").GetComponent<UISlider>().ValueChanged(0.5f);
		R.get.audio.mixer.GetFloat("VoiceVolume", out voice);
		// 20·log10(0.5) ≈ −6.021 dB, as 0.1 gave −20 dB above; a slider at 0 lands on the −80 dB
		// floor.
		Assert.Equal(-6.021f, voice, 3);
		GameObject.Find("UI/SettingsMenu/VerticalListSettings/Music").GetComponent<UISlider>().ValueChanged(0f);
		R.get.audio.mixer.GetFloat("MasterVolume", out master);
		Assert.Equal(-80f, master);
	}
}
