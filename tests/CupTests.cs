/*
 * Drives the cup through the example Scene and checks what the host can see. Each test builds a
 * new scene through Play at speed 2.5, delivers event lines as standard input would, then reads
 * the score, counters, popup text and alpha, velocity, audio plays and the destroyed flag. Build
 * sets SoundSettings again for each scene, but Time.time keeps growing from test to test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's statics (Time, PlayerPrefs) are shared, so these tests stay in one class and run in turn.
public class CupTests {

	/// <summary>
	/// Built from Color32, so these go through the same byte-to-float conversion that Scene applies
	/// to a hit ball's colour, and the == checks below compare exactly equal floats.
	/// </summary>
	static Color Yellow = new Color32(255, 255, 0, 255);
	static Color Blue = new Color32(0, 178, 255, 255);

	static Scene Play(int level, int multiplier, int soundSettings, params string[] lines) {
		Scene scene = Scene.Build(level, 2.5f, multiplier, soundSettings);
		foreach (string line in lines) {
			scene.Deliver(line);
		}
		return scene;
	}

	static int Plays(Scene scene) {
		return scene.cup.GetComponent<AudioSource>().plays;
	}

	[Fact]
	public void StartTakesSpeedAndMultiplierFromGameControllerAndMovesLeft() {
		Scene scene = Play(3, 2, 0);
		Assert.Equal(2.5f, (float)scene.cup.speed);
		Assert.Equal(2, (int)scene.cup.multiplier);
		// Velocity x is the negated speed passed to Build, so 2.5 gives -2.5.
		Assert.Equal(-2.5f, scene.cup.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal("", scene.cup.pointMesh.text);
	}

	[Fact]
	public void CatchRetagsRecoloursAndScoresTheLevelColour() {
		Scene scene = Play(3, 2, 0, "hit Ball 255 255 0");
		Assert.Equal("BallPassed", scene.ball.tag);
		Assert.True(scene.ball.GetComponent<SpriteRenderer>().color == Blue);
		// Level 3 with multiplier 2 gives (3 + 1) * 2 = 8, as the theory below spells out.
		Assert.Equal(8, (int)scene.gameController.score);
		Assert.Equal("8", scene.gameController.scoreText.text);
		Assert.Equal(1, scene.gameController.ballCounter);
		Assert.Equal(1, scene.gameController.ballCounterForLevel);
		Assert.Equal("8+", scene.cup.pointMesh.text);
		Assert.Equal(1f, scene.cup.pointMesh.color.a);
		Assert.Equal(1, Plays(scene));
	}

	[Fact]
	public void LevelZeroKeepsTheBallColourAndScoresByIt() {
		Scene scene = Play(0, 1, 0, "hit Ball 221 67 52");
		Assert.True(scene.ball.GetComponent<SpriteRenderer>().color == new Color32(221, 67, 52, 255));
		Assert.Equal(13, (int)scene.gameController.score);
	}

	/// <summary>
	/// Levels 0 through 14, one case each.
	/// </summary>
	public static IEnumerable<object[]> Levels = Enumerable.Range(0, 15).Select(level => new object[] { level });

	// A yellow ball takes each level's colour (level 0's own is yellow), which scores level + 1.
	[Theory, MemberData(nameof(Levels))]
	public void EachLevelColourScoresItsPoints(int level) {
		Scene scene = Play(level, 3, 0, "hit Ball 255 255 0");
		Assert.Equal((level + 1) * 3, (int)scene.gameController.score);
	}

	[Fact]
	public void ColliderNotTaggedBallChangesNothing() {
		Scene scene = Play(3, 2, 0, "hit BallPassed 255 255 0");
		Assert.Equal("BallPassed", scene.ball.tag);
		Assert.True(scene.ball.GetComponent<SpriteRenderer>().color == Yellow);
		Assert.Equal(0, (int)scene.gameController.score);
		Assert.Equal(0, scene.gameController.ballCounter);
		Assert.Equal("", scene.cup.pointMesh.text);
		Assert.Equal(0, Plays(scene));
	}

	[Fact]
	public void SoundPlaysOnTheFirstCatchOnlyAndOnlyWhenSoundSettingsIsZero() {
		// SoundSettings 1 leaves the cup silent; SoundSettings 0 plays once, though two balls are
		// caught.
		Assert.Equal(0, Plays(Play(0, 1, 1, "hit Ball 255 255 0", "hit Ball 255 255 0")));
		Assert.Equal(1, Plays(Play(0, 1, 0, "hit Ball 255 255 0", "hit Ball 255 255 0")));
	}

	[Fact]
	public void PopupKeepsTheCupsRunningTotal() {
		// Multiplier 2 at level 0 scores 2 per catch, so two catches show 2 + 2 = 4.
		Scene scene = Play(0, 2, 0, "hit Ball 255 255 0", "hit Ball 255 255 0");
		Assert.Equal("4+", scene.cup.pointMesh.text);
	}

	[Fact]
	public void PopupStaysFullForOneSecondAfterTheLatestCatchThenFades() {
		// Each wait runs round(0.7 * 60) = 42 frames of 1/60 s. Only 0.7 s pass after the second
		// catch, so alpha is still 1; the further 0.5 s makes 1.2 s, and the fade has begun.
		Scene scene = Play(0, 1, 0, "hit Ball 255 255 0", "wait 0.7", "hit Ball 255 255 0", "wait 0.7");
		Assert.Equal(1f, scene.cup.pointMesh.color.a);
		scene.Deliver("wait 0.5");
		Assert.InRange(scene.cup.pointMesh.color.a, 0f, 0.9f);
		scene.Deliver("hit Ball 255 255 0");
		Assert.Equal(1f, scene.cup.pointMesh.color.a);
	}

	[Fact]
	public void ColliderTaggedDestroyDestroysTheCup() {
		Scene scene = Play(0, 1, 0, "hit Destroy 0 0 0");
		Assert.True(scene.cup.gameObject.destroyed);
	}

	[Fact]
	public void ChangeMessagesSetVelocityAndLaterCatchesUseTheNewMultiplier() {
		Scene scene = Play(0, 2, 0, "hit Ball 255 255 0", "speed 4", "multiplier 5", "hit Ball 255 255 0");
		Assert.Equal(-4f, scene.cup.GetComponent<Rigidbody2D>().velocity.x);
		// The first catch scores 1 * 2 = 2 and the one after the change 1 * 5 = 5, so the total is
		// 7.
		Assert.Equal(7, (int)scene.gameController.score);
		Assert.Equal("7+", scene.cup.pointMesh.text);
	}
}
