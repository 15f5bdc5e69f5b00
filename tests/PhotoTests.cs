/*
 * Tests the photo page against a fake camera. Each test writes a small PNG and points
 * UNITY_WEBCAM_IMAGE at it, so the preview, saved pictures and thumbnails can be compared with
 * known pixels. Pictures are saved as numbered files under persistentDataPath, with their count
 * kept in PlayerPrefs under "pictures".
 */
using System;
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests : Launch {
	readonly string camera = Path.Combine(Application.persistentDataPath, "camera.png");

	/// <summary>A 4x3 picture, red at its top left, stands in for the camera.</summary>
	public PhotoTests() {
		// 4 × 3 pixels × 4 channels gives 48 bytes. Bytes 0 and 3 are the first pixel's red and
		// alpha, and every other byte stays 0.
		byte[] rgba = new byte[4 * 3 * 4];
		rgba[0] = rgba[3] = 255;
		using FileStream file = File.Create(camera);
		new ImageWriter().WritePng(rgba, 4, 3, ColorComponents.RedGreenBlueAlpha, file);
		Environment.SetEnvironmentVariable("UNITY_WEBCAM_IMAGE", camera);
	}

	static int thumbnails() => PlayerLoop.objects.Count(g => g.name == "photo(Clone)");

	[Fact]
	public void ThePreviewShowsTheCamerasFrameWhileThePageIsShown() {
		play("wait 0.1");
		RawImage preview = find<RawImage>("rawimage");
		// Before the HUD is entered, the preview has no texture.
		Assert.Null(preview.texture);
		enter();
		play("scroll 1", "wait 0.1");
		Assert.Equal(Info.webcamTexture.GetPixels(), ((Texture2D)preview.texture).GetPixels());
	}

	[Fact]
	public void TakepictureSavesThePictureAndAddsAThumbnail() {
		enter();
		play("scroll 1", "tap takepicture", "wait 0.1");
		// The saved file matches the camera's PNG byte for byte, and numbering starts at 1.
		Assert.Equal(File.ReadAllBytes(camera), File.ReadAllBytes(Application.persistentDataPath + "/Complicatedimagingfile1"));
		Assert.Contains("photo(Clone): 4x3", play("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("pictures"));
	}

	[Fact]
	public void ARelaunchRebuildsOneThumbnailPerPhotoOnceAndTheNextTakesTheNextNumber() {
		enter();
		play("scroll 1", "tap takepicture", "tap takepicture", "wait 0.1");
		// With the camera cleared, the two thumbnails can only come from the saved files. The next
		// picture then takes number 3.
		Environment.SetEnvironmentVariable("UNITY_WEBCAM_IMAGE", null);
		relaunch();
		play("wait 1", "toggle hasagreed", "tap goahead", "scroll 1", "wait 0.5");
		Assert.Equal(2, thumbnails());
		Assert.Equal(4, find<photoprefab>("photo(Clone)").texture1.width);
		play("tap takepicture", "wait 0.1");
		Assert.Equal(3, thumbnails());
		Assert.True(File.Exists(Application.persistentDataPath + "/Complicatedimagingfile3"));
	}
}
