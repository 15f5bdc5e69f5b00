using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh launch: a data folder of its own, no objects, the scripts' statics as at start.</summary>
public abstract class Launch : IDisposable {
	protected Pda pda;

	protected Launch() {
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("pda").FullName);
		fresh();
	}

	public void Dispose() => PlayerLoop.Reset();

	/// <summary>The scripts' static fields as at start; the lists among them start empty.</summary>
	static readonly Dictionary<FieldInfo, object> initial = typeof(Info).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	static void fresh() {
		PlayerLoop.Reset();
		foreach (var (f, value) in initial) {
			f.SetValue(null, value is IList ? Activator.CreateInstance(value.GetType()) : value);
		}
	}

	/// <summary>Quits as the host does, then launches again with the same data folder.</summary>
	protected void relaunch() {
		PlayerPrefs.Save();
		fresh();
		pda = new Pda();
	}

	/// <summary>Runs the commands a frame apart, as the host does, and returns what they print.</summary>
	protected string play(params string[] lines) {
		pda ??= new Pda();
		var said = new StringBuilder();
		foreach (string line in lines) {
			PlayerLoop.Frame(1 / 30f);
			said.AppendLine(pda.run(line));
			while (Time.time < pda.waituntil) {
				PlayerLoop.Frame(1 / 30f);
			}
		}
		return said.ToString();
	}

	/// <summary>Enters the HUD on a first launch.</summary>
	protected string enter() => play("toggle hasagreed", "tap goahead", "tap key1", "tap key2", "tap goahead2", "wait 0.2");

	protected static T find<T>(string name) => PlayerLoop.objects.First(g => g.name == name && g.live).GetComponent<T>();
}
