// One test a job of shared/JOBS.md, through the start's scenes and the engine stand-in's loop.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class Jobs {

	static Type fresh=new AssemblyLoadContext(null).LoadFromAssemblyPath(typeof(World).Assembly.Location).GetType("World");
	StringWriter output=new StringWriter();

	public Jobs(){
		// Statics outlive a test as they outlive a scene: each test starts with World's as first loaded.
		foreach(FieldInfo field in fresh.GetFields(BindingFlags.Static|BindingFlags.Public))
			typeof(World).GetField(field.Name).SetValue(null,field.GetValue(null));
		Console.SetOut(output);
		Program.Boot();
	}

	static void Keys(params KeyCode[] keys){
		foreach(KeyCode key in keys)
			Program.Play(key);
	}

	static GameObject Find(string tag){
		return GameObject.FindGameObjectWithTag(tag);
	}

	static bool Shows(string layer){
		return (Find("MainCamera").GetComponent<Camera>().cullingMask&1<<LayerMask.NameToLayer(layer))!=0;
	}

	static void AssertModified(bool modified){
		Assert.Equal(modified,World.isModified);
		Assert.Equal(modified,World.animator.GetBool("modified"));
		Assert.Equal(!modified,Find("NormalColliders").collider2D.enabled);
		Assert.Equal(modified,Find("ModifiedColliders").collider2D.enabled);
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
	}
}
