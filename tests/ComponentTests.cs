/*
 * Loads scenes, runs them for set times and checks what their smaller scripts leave behind. It
 * covers the background's theme, tiling and parallax, tweens, the card bounce, the turning
 * preview, and a block that kicks a test ball whose speed is logged. Each test reads positions,
 * colours, texts or the captured log.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scenes' smaller components: backgrounds, movers, tweens, readers and the physics try-outs.</summary>
public class ComponentTests : GameTest
{
	[Fact]
	public void TheBackgroundFollowsTheThemeTilesAndParallaxesAndTheMoversMove()
	{
		Load(Scenes.GamePlay);
		Run(1);
		Camera camera = Camera.main;
		Assert.Equal(SliceManager.instance.GetBackgroundColor(), camera.backgroundColor);
		Assert.Equal("background_theme" + ThemeManager.themeIndex, Get("Center").GetComponent<SpriteRenderer>().sprite.name);
		// The side tiles must sit at equal and opposite offsets from the centre tile, checked to
		// three decimals.
		Assert.Equal(-10.8f, Get("Left").transform.localPosition.x, 3);
		Assert.Equal(10.8f, Get("Right").transform.localPosition.x, 3);
		Assert.Equal(new Vector2(0, 150), Get("MenuBottom").GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal("60", TextOf("FPS"));

		float hills = Get("Hills").transform.position.x, bird = Get("Bird").transform.position.x;
		// Moving the camera 2 units right must move the hills 1 unit, half the camera's motion.
		// The bird is checked to one decimal only.
		camera.transform.position += Vector3.right * 2;
		Run(1);
		Assert.Equal(hills + 1, Get("Hills").transform.position.x, 3);
		Assert.Equal(bird + 9.5f, Get("Bird").transform.position.x, 1);
		Transform ball = BallManager.instance.ballTransforms[0];
		Assert.Equal(ball.localPosition, ball.GetComponent<LocalPosition>().position);
		Assert.Equal(ball.position, ball.GetComponent<GlobalPosition>().position);
	}

	[Fact]
	public void TweensReachTheirTargetsAndPressedCardsBounce()
	{
		Load(Scenes.GamePlay);
		Do("click Shop");
		Run(0.1f);
		GameObject name = Get("char1/NameHolder");
		TransformService.Move(name.transform, new Vector3(10, 20, 0), 0.5f);
		TransformService.Zoom(name.transform, Vector3.one * 2, 0.5f);
		TransformService.Fade(name.GetComponent<Text>(), 0, 0.5f);
		// 0.7 seconds outlasts all three 0.5-second tweens, so each must be exactly at its target,
		// and the tween component must be gone from the object.
		Run(0.7f);
		Assert.Equal(new Vector3(10, 20, 0), name.transform.localPosition);
		Assert.Equal(Vector3.one * 2, name.transform.localScale);
		Assert.Equal(0, name.GetComponent<Text>().color.a);
		Assert.Null(name.GetComponent<TransformService>());

		RectTransform image = Get("char1/Image").GetComponent<RectTransform>();
		Vector3 scale = image.localScale;
		Do("click char1");
		Run(0.1f);
		// 0.1 seconds after the click the card image is mid-bounce. After 0.4 seconds in all it
		// must be back at its scale.
		Assert.NotEqual(scale, image.localScale);
		Run(0.3f);
		Assert.Equal(scale, image.localScale);

		Transform preview = Get("CharacterPreview").transform;
		float turned = preview.eulerAngles.y;
		Run(0.9f);
		// Over 0.9 more seconds the preview must turn 90 degrees about y, compared to whole
		// degrees.
		Assert.Equal(turned + 90, preview.eulerAngles.y, 0);
	}

	[Fact]
	public void TheTryOutBallIsKickedByTheTestBlockAndItsSpeedLogged()
	{
		Engine.RegisterScene(9, () =>
		{
			GameObject ball = new GameObject("TestBall");
			ball.transform.position = new Vector3(-2, 0, 0);
			ball.AddComponent<BoxCollider2D>();
			var body = ball.AddComponent<Rigidbody2D>();
			ball.AddComponent<TestBall>().rb = body;
			ball.AddComponent<Speed>();
			new GameObject("Test").AddComponent<BoxCollider2D>().gameObject.AddComponent<Test>();
		});
		StringWriter log = CaptureLog();
		Load(9);
		// Both boxes are one unit wide and the ball starts 2 units left of the block. The stub
		// physics therefore sends OnCollisionEnter2D only once the ball has moved into the block.
		Run(0.6f);

		Rigidbody2D rb = Get("TestBall").GetComponent<Rigidbody2D>();
		// After the kick the ball's speed must be 10. The third logged line, read with the
		// invariant culture, must be 2.
		Assert.Equal(10, rb.velocity.magnitude, 3);
		Assert.Equal(2, float.Parse(log.ToString().Split('\n')[2], System.Globalization.CultureInfo.InvariantCulture), 3);
	}
}
