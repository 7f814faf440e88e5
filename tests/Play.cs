using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as `dotnet run --project example` does, on these input lines; a delegate among them runs between two frames.</summary>
class Play : TextReader
{
	readonly Queue<object> steps;

	Play(IEnumerable<object> steps) => this.steps = new Queue<object>(steps.SelectMany(step => step as object[] ?? new[] { step }));

	public override string ReadLine()
	{
		while (steps.Count > 0 && steps.Peek() is Delegate) ((Delegate)steps.Dequeue()).DynamicInvoke();
		return steps.Count > 0 ? (string)steps.Dequeue() : null;
	}

	public static string Run(params object[] steps)
	{
		var output = new StringWriter();
		Console.SetIn(new Play(steps));
		Console.SetOut(output);
		Program.Main();
		return output.ToString();
	}

	/// <summary>Through the splash and the menu's New Game into scene 2.</summary>
	public static string Game(params object[] steps) => Run(new object[] { "wait 620", "hover New Game", "click" }.Concat(steps).ToArray());

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (var part in parts)
		{
			at = output.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(at >= 0, $"no '{part}' in order in:\n{output}");
			at += part.Length;
		}
	}
}
