using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	public ScriptTests() { SceneManager.LoadScene(0); }

	[Fact]
	public void EventSystemCheckerMakesAnEventSystemOnlyWhenTheSceneHasNone()
	{
		new GameObject("Canvas").AddComponent<EventSystemChecker>();
		MonoBehaviour.Step(0);
		var made = GameObject.Find("EventSystem");
		Assert.NotNull(made.GetComponent<EventSystem>());
		Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);

		SceneManager.LoadScene(0);
		new GameObject("Existing").AddComponent<EventSystem>();
		new GameObject("Canvas").AddComponent<EventSystemChecker>();
		MonoBehaviour.Step(0);
		Assert.Null(GameObject.Find("EventSystem"));
	}

	[Fact]
	public void AlphaMaskTakesTapsOnOpaquePixelsAndNeedsATexture()
	{
		var texture = new Texture2D(4, 1);
		texture.SetPixels(new[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 1), default, default });
		var button = new GameObject("Button");
		var image = button.AddComponent<Image>();
		image.sprite = new Sprite { texture = texture, rect = new Rect(0, 0, 4, 1) };
		image.rectTransform.rect = new Rect(-100, -50, 100, 50);
		image.rectTransform.position = new Vector3(500, 300, 0);
		var mask = button.AddComponent<AlphaButtonClickMask>();
		MonoBehaviour.Step(0);
		Assert.True(mask.IsRaycastLocationValid(new Vector2(410, 280), null));
		Assert.False(mask.IsRaycastLocationValid(new Vector2(480, 280), null));

		var errors = new StringWriter();
		Console.SetError(errors);
		image.sprite = new Sprite();
		mask.Start();
		Assert.Contains("This script need an Image with a readbale Texture2D to work.", errors.ToString());
	}

	[Fact]
	public void SmoothFollowSettlesBehindAndAboveItsTargetLookingAtIt()
	{
		var target = new GameObject("Car").transform;
		target.position = new Vector3(10, 2, 30);
		target.rotation = Quaternion.Euler(0, 90, 0);
		var camera = new GameObject("Camera").AddComponent<SmoothFollow>();
		foreach (var (field, value) in new (string, object)[] { ("target", target), ("distance", 10f), ("height", 5f), ("rotationDamping", 3f), ("heightDamping", 2f) })
			typeof(SmoothFollow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, value);
		var idle = new GameObject("Idle").AddComponent<SmoothFollow>();
		idle.transform.position = new Vector3(1, 2, 3);
		for (int i = 0; i < 100; i++) MonoBehaviour.Step(0.1f);

		var at = camera.transform.position;
		Assert.Equal(0, at.x, 2);
		Assert.Equal(7, at.y, 2);
		Assert.Equal(30, at.z, 2);
		Assert.Equal(90, camera.transform.eulerAngles.y, 1);
		Assert.Equal(Math.Atan2(5, 10) * 180 / Math.PI, camera.transform.eulerAngles.x, 1);
		Assert.Equal(new Vector3(1, 2, 3), idle.transform.position);
	}
}
