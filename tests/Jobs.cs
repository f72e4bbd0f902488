// One test a job of shared/JOBS.md, through the start's scenes and the engine stand-in's loop.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Checks each game behaviour against the scenes Program builds and Engine's step loop, asserting
/// on scene objects, on World's statics and on the console lines that stand for sounds. The
/// constructor resets World's public statics, sends Console into this test's own writer and boots
/// scene 0, so every test starts at the intro. All tests but the intro test press Escape first to
/// reach level 1. Tests run one at a time because Engine, Input, Time and World keep static state
/// that they all share.
/// </summary>
public class Jobs {

	/// <summary>
	/// A second copy of the game assembly in its own load context: no test touches its statics, so
	/// its World fields keep their first-loaded values as the source for each reset.
	/// </summary>
	static Type fresh=new AssemblyLoadContext(null).LoadFromAssemblyPath(typeof(World).Assembly.Location).GetType("World");
	StringWriter output=new StringWriter();

	public Jobs(){
		// Statics outlive a test as they outlive a scene: each test starts with World's as first loaded.
		foreach(FieldInfo field in fresh.GetFields(BindingFlags.Static|BindingFlags.Public))
			typeof(World).GetField(field.Name).SetValue(null,field.GetValue(null));
		// This comes before Boot, so the intro's sound lines go into this test's writer, where
		// Count reads them.
		Console.SetOut(output);
		Program.Boot();
	}

	/// <summary>
	/// Program.Play holds each key for one step, then idles 250 steps, which is 5 s at 0.02 s a
	/// step.
	/// </summary>
	static void Keys(params KeyCode[] keys){
		foreach(KeyCode key in keys)
			Program.Play(key);
	}

	static GameObject Find(string tag){
		return GameObject.FindGameObjectWithTag(tag);
	}

	static bool Shows(string layer){
		// The shift binds before the mask, so layer 8 tests bit 0x100. NameToLayer numbers a name
		// it has not seen before, so asking about it also registers it.
		return (Find("MainCamera").GetComponent<Camera>().cullingMask&1<<LayerMask.NameToLayer(layer))!=0;
	}

	int Count(string text){
		// Split gives one piece more than there are matches: "a x b x" split on "x" gives three
		// pieces, so the count is 2.
		return output.ToString().Split(text).Length-1;
	}

	/// <summary>
	/// The world flag, the animator bool and the two collider sets must all agree.
	/// </summary>
	static void AssertModified(bool modified){
		Assert.Equal(modified,World.isModified);
		Assert.Equal(modified,World.animator.GetBool("modified"));
		Assert.Equal(!modified,Find("NormalColliders").collider2D.enabled);
		Assert.Equal(modified,Find("ModifiedColliders").collider2D.enabled);
	}

	[Fact]
	public void IntroPlaysTheMovieUntilItEndsOrEscape(){
		Video video=Engine.scene[0].GetComponent<Video>();
		Engine.Step();
		Assert.Same(video.movie,video.renderer.material.mainTexture);
		Assert.Equal(1,Count("Sound intro"));
		Engine.Step(Escape);
		Assert.Equal(1,Application.loadedLevel);

		// After 140 steps, or 2.8 s, the 3 s movie is still playing, so level 0 stays loaded; the
		// Play that follows runs past its end.
		Program.Boot();
		for(int i=0;i<140;i++)
			Engine.Step();
		Assert.Equal(0,Application.loadedLevel);
		Program.Play();
		Assert.Equal(1,Application.loadedLevel);
	}

	[Fact]
	public void LevelStartGivesTheDeafPlayerTheTurn(){
		Keys(Escape);
		Assert.Same(Find("Player").GetComponent<DeafScript>(),World.playerTurn);
		Assert.Same(Find("Player2").GetComponent<BlindScript>(),World.playerWaiting);
		Assert.Equal(3,World.playerTurn.getActions());
		Assert.True(Shows("Light"));
		Assert.False(Shows("Darkness"));
		Assert.Equal(1,World.level);
		AssertModified(false);
		Assert.True(Physics2D.GetIgnoreLayerCollision(LayerMask.NameToLayer("Game"),LayerMask.NameToLayer("Background")));
	}

	[Fact]
	public void ArrowMovesOneStepAndAWallSendsBack(){
		Keys(Escape);
		Transform deaf=Find("Player").transform;
		Engine.Step(RightArrow);
		// A single step moves the player only a fraction of the 2.4 cell.
		Assert.InRange(deaf.position.x,0.1f,0.2f);
		Program.Play();
		Assert.Equal(new Vector3(2.4f,0,0),deaf.position);
		Assert.Equal(2,World.playerTurn.getActions());

		Keys(LeftArrow,UpArrow);
		Assert.Equal(new Vector3(0,0,0),deaf.position);
		Assert.Equal(0,Find("Player").GetComponent<DeafScript>().getActions());
	}

	[Fact]
	public void SpentActionsPassTheTurnAndTheView(){
		Keys(Escape,UpArrow,UpArrow,UpArrow);
		Assert.Same(Find("Player2").GetComponent<BlindScript>(),World.playerTurn);
		Assert.Equal(3,World.playerTurn.getActions());
		Assert.True(Shows("Darkness"));
		Assert.False(Shows("Light"));

		Keys(DownArrow,UpArrow,DownArrow);
		Assert.Same(Find("Player").GetComponent<DeafScript>(),World.playerTurn);
		Assert.True(Shows("Light"));
		Assert.False(Shows("Darkness"));
	}

	[Fact]
	public void OnlyTheBlindPlayersMovesMakeFootsteps(){
		Keys(Escape,RightArrow,LeftArrow,UpArrow);
		Assert.Equal(0,Count("Sound step"));
		Keys(DownArrow);
		Assert.Equal(1,Count("Sound step"));
		Assert.Matches(@"Sound step[12] at \(2\.4, 2\.4, 0\.0\)",output.ToString());
	}

	[Fact]
	public void SpaceProbesTheCellLeftThreeTimesWhileTheBlindPlayerWaits(){
		Keys(Escape,UpArrow,UpArrow,UpArrow);
		Engine.Step(Space);
		for(int i=0;i<90;i++)
			Engine.Step(DownArrow);
		Assert.Equal(1,Count("Sound wall at (0.0, 2.4, 0.0)"));
		Program.Play();
		Assert.Equal(3,Count("Sound wall at (0.0, 2.4, 0.0)"));
		Assert.Equal(new Vector3(2.4f,2.4f,0),Find("Player2").transform.position);
		Assert.Equal(3,World.playerTurn.getActions());

		Keys(DownArrow,Space);
		Program.Play();
		Assert.Equal(3,Count("Sound player at (0.0, 0.0, 0.0)"));
		Keys(DownArrow,Space);
		Program.Play();
		Assert.Equal(3,Count("Sound ground at (0.0, -2.4, 0.0)"));
	}

	[Fact]
	public void AButtonSwapsTheCollidersUntilTheNextMoveEnds(){
		Keys(Escape,LeftArrow);
		Collider2D button=Find("Button").collider2D;
		Assert.False(button.enabled);
		AssertModified(true);
		Keys(RightArrow);
		Assert.True(button.enabled);
		AssertModified(true);
	}

	[Fact]
	public void MeetingLoadsTheNextLevelAndPastTheLastTheIntro(){
		Keys(Escape,RightArrow,UpArrow);
		Assert.Equal(2,Application.loadedLevel);
		AssertModified(false);
		for(int level=3;level<=5;level++){
			Keys(RightArrow,UpArrow);
			Assert.Equal(level,Application.loadedLevel);
		}
		Keys(RightArrow,UpArrow);
		Assert.Equal(2,Count("Sound intro"));
		Keys(RightArrow,UpArrow);
		Assert.Equal(2,Application.loadedLevel);
	}

	[Fact]
	public void TheCameraClosesPartOfTheGapToThePlayerWhoseTurnItIs(){
		Keys(Escape,UpArrow,UpArrow,UpArrow);
		Engine.Step(DownArrow);
		Transform camera=Find("MainCamera").transform;
		Vector3 from=camera.position,to=Find("Player2").transform.position;
		Engine.Step();
		// One step of the camera closes 16% of the vertical gap, checked to four decimal places,
		// and it keeps its depth of -10.
		Assert.Equal(from.y+(to.y-from.y)*0.16f,camera.position.y,4);
		Assert.Equal(-10,camera.position.z);
	}
}
