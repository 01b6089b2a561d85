// Credits, slider double tap and value label, bars, FPS counter, background scaling.
using UnityEngine;
using Xunit;

public class MenuExtrasTests
{
	[Fact]
	public void CreditsSlidersFpsAndBackground()
	{
		Harness.NewGame();
		Assert.Equal(55f, GameObject.Find("BG_Image").transform.localScale.x);
		Harness.Click("Btn_Options");
		UISlider slider = Harness.Find<UISlider>("Slider_Sensitivity");
		UILabel value = Harness.Find<UILabel>("Label_Value");
		UISprite bar = Harness.Find<BarBeh>("Bar_Sensitivity").bar;
		Assert.Equal("7", value.text);
		slider.value = 0.2f;
		Assert.Equal("1", value.text);
		Assert.Equal(0.2f, bar.fillAmount);
		UICamera.Notify(slider.gameObject, "OnDoubleClick", null);
		Assert.Equal(0.5f, slider.value);
		Assert.Equal("4", value.text);
		Assert.Equal(0.5f, bar.fillAmount);

		Harness.Click("Btn_Credits");
		Transform view = GameObject.Find("CreditsView").transform;
		Host.Run(2f);
		float y = view.localPosition.y;
		Assert.True(y < 0f);
		GameObject area = GameObject.Find("CreditsArea");
		UICamera.Notify(area, "OnHover", true);
		Host.Run(8f);
		y = view.localPosition.y;
		Host.Run(1f);
		Assert.Equal(y, view.localPosition.y);
		UICamera.Notify(area, "OnHover", false);
		Host.Run(1f);
		Assert.True(view.localPosition.y < y);
		int fps = int.Parse(GameObject.Find("Label_FPS").GetComponent<UILabel>().text.Substring(4));
		Assert.InRange(fps, 59, 61);

		// A wider screen widens the background when the menu is loaded again.
		Screen.width = 1920;
		Screen.height = 1080;
		LevelsLoader.LoadLevel(Levels.Menu_Main);
		Host.Frame();
		Host.Frame();
		Assert.Equal(63.33f, GameObject.Find("BG_Image").transform.localScale.x, 2);
		Assert.Equal(new Rect(960f, 540f, 0f, 0f), GameObject.Find("BG").GetComponent<GUITexture>().pixelInset);
		// The FPS counter, kept across the load, goes on counting in the new level.
		for (int i = 0; i < 60; i++) Host.Frame(1f / 30f);
		fps = int.Parse(GameObject.Find("Label_FPS").GetComponent<UILabel>().text.Substring(4));
		Assert.InRange(fps, 29, 31);
		Harness.NoErrors();
	}
}
