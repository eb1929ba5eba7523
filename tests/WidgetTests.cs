/*
 * Tests three widgets built through Host. AnimatedAppear is run for each appear type and checked
 * again after it is re-enabled. StepperProgress must clone its child images up to maxSteps and
 * clamp steps to that count. TabbedPages must switch pages and tab sprites when a tab is clicked.
 * Test parallelization is off for the whole assembly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test ends its world: the engine stand-in holds one.
public abstract class World : IDisposable
{
	public void Dispose()
	{
		Engine.Quit();
		PlayerPrefs.DeleteAll();
	}
}

public class WidgetTests : World
{
	[Fact]
	public void AnimatedAppearEndsShownAndPlaysAgainWhenEnabled()
	{
		// The loop's increment turns the object off and on, so the second pass checks that
		// enabling plays the animation again.
		foreach (var type in Enum.GetValues<AnimatedAppear.AppearType>())
		for (var (i, appear) = (0, Host.Add<AnimatedAppear>(null)); i < 2; i++, appear.gameObject.SetActive(false), appear.gameObject.SetActive(true))
		{
			(appear.appearType, appear.duration) = (type, 0.5f);
			appear.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 20);
			Host.Frames(2);
			// Two frames into the 0.5 second animation, alpha must still be below half.
			Assert.True(appear.GetComponent<CanvasGroup>().alpha < 0.5f);
			Host.Frames(40);
			// After 40 more frames it must be fully visible, at scale 1 and back at the position
			// set before it played.
			Assert.Equal((1, 1, new Vector2(10, 20)), (appear.GetComponent<CanvasGroup>().alpha, appear.transform.localScale.x, appear.GetComponent<RectTransform>().anchoredPosition));
		}
	}

	[Fact]
	public void StepperProgressClonesItsMarkersAndClampsSteps()
	{
		var scene = Host.Scene();
		var stepper = Host.Add<StepperProgress>(scene);
		(stepper.maxSteps, stepper.spriteOn) = (4, new Sprite());
		Host.Add<Image>(stepper);
		Host.Add<Image>(stepper);
		Host.Load(scene);
		Host.Frames(1);
		var on = () => stepper.GetComponentsInChildren<Image>().Select(x => x.sprite == stepper.spriteOn).ToArray();
		// Two images were added and maxSteps is 4, so two clones are expected.
		Assert.Equal(4, stepper.transform.childCount);
		Assert.True(stepper.SetStep(2));
		Assert.Equal(new[] { true, true, false, false }, on());
		// Asking for step 9 returns false yet turns all four markers on, so the step is clamped to
		// 4.
		Assert.False(stepper.SetStep(9));
		Assert.All(on(), Assert.True);
		// Increase at the last step returns false and leaves the step at 4.
		Assert.Equal((false, 4), (stepper.Increase(out var step), step));
		stepper.SetStep(0);
		Assert.Equal((true, 1), (stepper.Increase(out step), step));
	}

	[Fact]
	public void TabbedPagesShowOnlyTheClickedTabsPage()
	{
		var scene = Host.Scene();
		var tabs = Host.Add<TabbedPages>(scene);
		(tabs.tabOn, tabs.tabOff) = (new Sprite(), new Sprite());
		tabs.pages = Enumerable.Range(0, 3).Select(_ => new TabbedPages.Page { tab = Host.Add<Button>(scene), page = new GameObject() }).ToList();
		tabs.pages.ForEach(x => x.tab.gameObject.AddComponent<Image>());
		Host.Load(scene);
		Host.Frames(1);
		var shown = () => tabs.pages.Select(x => x.page.activeSelf && x.tab.GetComponent<Image>().sprite == tabs.tabOn).ToArray();
		Assert.Equal(new[] { true, false, false }, shown());
		Host.Click(tabs.pages[2].tab);
		Assert.Equal(new[] { false, false, true }, shown());
	}
}
