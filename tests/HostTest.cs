using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the example host with the commands a user types; the engine stand-in is reset first.
public abstract class HostTest : IDisposable
{
	readonly StringWriter output = new StringWriter ();

	protected HostTest ()
	{
		Scenes.Register ();
		Engine.Out = output;
		Engine.Reset ();
	}

	protected string Run (params string[] lines)
	{
		int from = output.ToString ().Length;
		foreach (var line in lines)
			Host.Execute (line);
		return output.ToString ().Substring (from);
	}

	protected static GameObject Find (string name) => GameObject.Find (name);

	public void Dispose () => Assert.DoesNotContain ("error ", output.ToString ());
}
